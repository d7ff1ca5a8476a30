namespace Rallatro.Common
{
    /// <summary>
    /// Единицы измерения отчета
    /// </summary>
    public enum ReportUnits : byte
    {
        /// <summary>
        /// Согласно настройкам системы
        /// </summary>
        System = 0,
        /// <summary>
        /// Согласно настройкам точки учета
        /// </summary>
        MeasurePoint = 1
    }
}
