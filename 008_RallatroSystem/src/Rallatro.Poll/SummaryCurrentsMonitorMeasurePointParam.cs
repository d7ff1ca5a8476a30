namespace Rallatro.Poll
{
    /// <summary>
    /// Представляет параметры контроля суммарных токов для точки учета.
    /// </summary>
    public class SummaryCurrentsMonitorMeasurePointParam
    {
        /// <summary>
        /// Возвращает или задает точку измерений.
        /// </summary>
        public Rallatro.Core.MeasurePoint MeasurePoint { get; internal set; }

        /// <summary>
        /// Возвращает или задает минимально допустимое значение M1.
        /// </summary>
        public float? M1_min { get; internal set; }

        /// <summary>
        /// Возвращает или задает максимально допустимое значение M1.
        /// </summary>
        public float? M1_max { get; internal set; }

        /// <summary>
        /// Возвращает или задает минимально допустимое значение M2.
        /// </summary>
        public float? M2_min { get; internal set; }

        /// <summary>
        /// Возвращает или задает максимально допустимое значение M2.
        /// </summary>
        public float? M2_max { get; internal set; }

        /// <summary>
        /// Возвращает или задает минимально допустимое значение P1.
        /// </summary>
        public float? P1_min { get; internal set; }

        /// <summary>
        /// Возвращает или задает максимально допустимое значение P1.
        /// </summary>
        public float? P1_max { get; internal set; }

        /// <summary>
        /// Возвращает или задает минимально допустимое значение P2.
        /// </summary>
        public float? P2_min { get; internal set; }

        /// <summary>
        /// Возвращает или задает максимально допустимое значение P2.
        /// </summary>
        public float? P2_max { get; internal set; }

        /// <summary>
        /// Возвращает или задает минимально допустимое значение t1.
        /// </summary>
        public float? t1_min { get; internal set; }

        /// <summary>
        /// Возвращает или задает максимально допустимое значение t1.
        /// </summary>
        public float? t1_max { get; internal set; }

        /// <summary>
        /// Возвращает или задает минимально допустимое значение t2.
        /// </summary>
        public float? t2_min { get; internal set; }

        /// <summary>
        /// Возвращает или задает максимально допустимое значение t2.
        /// </summary>
        public float? t2_max { get; internal set; }

        /// <summary>
        /// Возвращает или задает минимально допустимое значение dQ.
        /// </summary>
        public float? dQ_min { get; internal set; }

        /// <summary>
        /// Возвращает или задает максимально допустимое значение dQ.
        /// </summary>
        public float? dQ_max { get; internal set; }
    }
}
