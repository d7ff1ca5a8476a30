namespace Rallatro.Core
{
    /// <summary>
    /// Объект, кэширующий данные, полученные с сервера.
    /// </summary>
    public interface ICaching
    {
        /// <summary>
        /// Очищает кэш объекта.
        /// </summary>
        void ClearCache();
    }
}
