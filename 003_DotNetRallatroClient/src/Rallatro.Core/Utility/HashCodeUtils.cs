namespace Rallatro.Utils
{
    /// <summary>
    /// Функции вычисления хеш-кодов.
    /// </summary>
    public static class HashCodeUtils
    {
        /// <summary>
        /// Возвращает хеш-код, составленный из хеш-кодов нескольких значений (с учётом их порядка).
        /// </summary>
        /// <param name="values">Значения.</param>
        public static int CreateCompositeHash(params object[] values)
        {
            unchecked
            {
                int hash = 17;
                foreach (var value in values)
                    hash = hash * 31 + (value?.GetHashCode() ?? 0);
                return hash;
            }
        }
    }
}
