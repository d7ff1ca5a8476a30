using System;

using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Содержит значения внутренних сумматоров счетчика на определенный момент времени.
    /// </summary>
    [RallatroSerializable]
    public class CounterTotalsRecordObject
    {
        /// <summary>
        /// Дата/время
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Интегральный суммматор первого входа измерительного канала.
        /// </summary>
        public double Value1 { get; set; }

        /// <summary>
        /// Интегральный суммматор второго входа измерительного канала.
        /// </summary>
        public double Value2 { get; set; }

        /// <summary>
        /// Текущее значение сумматоров является достоверным.
        /// </summary>
        public bool IsTrustedValue { get; set; }
    }
}
