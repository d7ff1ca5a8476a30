namespace Rallatro.Common
{
    /// <summary>
    /// Режим сортировки отчета по объектам учета.
    /// </summary>
    public enum ReportSortMode 
    {
        /// <summary>
        /// По умолчанию.
        /// </summary>
        Default = 0,

        /// <summary>
        /// По наименованию.
        /// </summary>
        Title = 1,

        /// <summary>
        /// По заводскому номеру.
        /// </summary>
        Number = 2,

        /// <summary>
        /// По обслуживающей группе.
        /// </summary>
        Serviceman = 3
    }
}
