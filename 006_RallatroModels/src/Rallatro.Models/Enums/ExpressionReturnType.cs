namespace Rallatro.Interop
{
    /// <summary>
    /// Тип значения, возвращаемого пользовательским выражением.
    /// </summary>
    public enum ExpressionReturnType
    {
        /// <summary>
        /// Число.
        /// </summary>
        Number = 0,

        /// <summary>
        /// Логическое значение.
        /// </summary>
        Boolean = 1,

        /// <summary>
        /// Строка.
        /// </summary>
        String = 2,

        /// <summary>
        /// Дата и время.
        /// </summary>
        DateTime = 3,
    }
}
