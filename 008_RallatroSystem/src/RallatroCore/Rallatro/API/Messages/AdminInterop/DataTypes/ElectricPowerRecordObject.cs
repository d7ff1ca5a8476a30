using System;
using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Характеризует запись потребления
    /// </summary>
    [RallatroSerializable]
    public class ElectricPowerRecordObject
    {
        /// <summary>
        /// Дата и время записи
        /// </summary>
        public DateTime DateTime;

        /// <summary>
        /// Интервал осреднения (минуты)
        /// </summary>
        public Int16 Interval;

        /// <summary>
        /// Потребленная активная мощность (кВт)
        /// </summary>
        public Double? Pp;

        /// <summary>
        /// Отданная активная мощность (кВт)
        /// </summary>
        public Double? Pn;

        /// <summary>
        /// Потребленная реактивная мощность (кВАр)
        /// </summary>
        public Double? Qp;

        /// <summary>
        /// Отданная реактивная мощность (кВАр)
        /// </summary>
        public Double? Qn;

        /// <summary>
        /// Определяет состав недостоверности значения
        /// </summary>
        public ElectricPowerRecordValues BadValues;
    }
}
