using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Содержит ответ со значениями внутренних сумматоров счетчика на запрашиваемые месяц и следующий.
    /// </summary>
    [RallatroSerializable]
    internal class GetCounterDataResponseParameters
    {
        /// <summary>
        /// Сумматоры на конец запрашиваемого месяца
        /// </summary>
        public CounterTotalsRecordObject StartTotals;
        /// <summary>
        /// Сумматоры на конец следующего за запрашиваемым месяца
        /// </summary>
        public CounterTotalsRecordObject EndTotals;
    }
}
