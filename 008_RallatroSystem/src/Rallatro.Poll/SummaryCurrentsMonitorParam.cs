namespace Rallatro.Poll
{
    /// <summary>
    /// Представляет результат получения параметры кнтроля суммарных токов.
    /// </summary>
    public class SummaryCurrentsMonitorParam
    {
        /// <summary>
        /// Возвращает или задает соответствие между точкой измерения и ее параметрами.
        /// </summary>
        public SummaryCurrentsMonitorMeasurePointParam[] MeasurePointParameters { get; set; }

        /// <summary>
        /// Возвращает или задает максимально допустимая разница между временными метками (в секундах).
        /// </summary>
        public int MaxTimeDiff { get; set; }

        /// <summary>
        /// Возвращает или задает идентификатор профиля.
        /// </summary>
        public int ProfileId { get; set; }
    }
}
