using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос о получении архива потребления
    /// </summary>
    [RallatroSerializable]
    public class GetMeasurePointDataResponseParameters
    {
        /// <summary>
        /// Данные по интервалу Месяц
        /// </summary>
        public ConsumptionRecordObject[] MonthConsumption;

        /// <summary>
        /// Данные по интервалу Сутки
        /// </summary>
        public ConsumptionRecordObject[] DayConsumption;

        /// <summary>
        /// Данные по интервалу Час
        /// </summary>
        public ConsumptionRecordObject[] HourConsumption;

        /// <summary>
        /// Данные по интервалу Текущие данные
        /// </summary>
        public ConsumptionRecordObject[] CurrentConsumption;

        /// <summary>
        /// Интеграторы
        /// </summary>
        public TotalsRecordObject[] Totals;

        /// <summary>
        /// Записи о последних потреблениях
        /// </summary>
        public LastConsumptionRecordObject[] LastConsumption;

        /// <summary>
        /// Записи о последних значениях интеграторов
        /// </summary>
        public LastTotalsRecordObject[] LastTotals;

        /// <summary>
        /// Записи журнала событий диагностики
        /// </summary>
        public IncidentLogRecordObject[] IncidentLogRecords;

        /// <summary>
        /// Рассчитывать давление как абсолютное или как избыточное.
        /// </summary>
        public PressureType PressureType = PressureType.Absolute;
    }
}
