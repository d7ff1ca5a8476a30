namespace Rallatro.Models
{
    /// <summary>
    /// Единицы измерения, в которых запрашиваются данные точки учёта.
    /// </summary>
    public enum MeasurePointDataUnitsRequestType
    {
        /// <summary>
        /// Системные единицы (в которых данные хранятся).
        /// </summary>
        System = 0,

        /// <summary>
        /// Единицы отображения, заданные для точки учёта.
        /// </summary>
        Display = 1,

        /// <summary>
        /// Единицы, переданные в запросе.
        /// </summary>
        Custom = 2,
    }
}
