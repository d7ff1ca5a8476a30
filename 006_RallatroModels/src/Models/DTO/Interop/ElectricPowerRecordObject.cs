using Rallatro.Data;
using System;

namespace Rallatro.Interop
{
    /// <summary>
    /// Power values are nullable, so a missing reading differs from zero. Interval is in minutes
    /// and, being short, cannot exceed 32767.
    /// </summary>
    public class ElectricPowerRecordObject
    {
        /// <summary>
        /// Дата и время интервала
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Интервал в минутах
        /// </summary>
        public short Interval { get; set; }
        /// <summary>
        /// Значение прямой активной мощности
        /// </summary>
        public double? Pp { get; set; }
        /// <summary>
        /// Значение обратной активной мощности
        /// </summary>
        public double? Pn { get; set; }
        /// <summary>
        /// Значение прямой реактивной мощности
        /// </summary>
        public double? Qp { get; set; }
        /// <summary>
        /// Значение обратной реактивной мощности
        /// </summary>
        public double? Qn { get; set; }
        /// <summary>
        /// Коды превышения предельных значений
        /// </summary>
        public ElectricPowerRecordValues BadValues { get; set; }
    }
}
