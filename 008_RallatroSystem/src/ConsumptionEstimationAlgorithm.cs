namespace Rallatro.Common
{
    /// <summary>
    /// Алгоритм расчета потребления за отчетный период.
    /// </summary>
    public enum ConsumptionEstimationAlgorithm
    {
        /// <summary>
        /// Не задано
        /// </summary>
        None,

        /// <summary>
        /// По среднедневному потреблению.
        /// </summary>
        AvgDay,

        /// <summary>
        /// По среднечасовому потреблению.
        /// </summary>
        AvgHour
    }
}
