namespace Rallatro.Common
{
    /// <summary>
    /// Способ сортировки отчетов
    /// </summary>
    public enum ReportSortMode
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        Default = 0,
        /// <summary>
        /// По наименованию
        /// </summary>
        Title = 1,
        /// <summary>
        /// По номеру
        /// </summary>
        Number = 2,
        /// <summary>
        /// По ответственному
        /// </summary>
        Serviceman = 3
    }
}
