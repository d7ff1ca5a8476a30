using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Информация о сформированных мгновенных соращенных записях данных энергоресурса
    /// </summary>
    public class CurrentConsumptionDataRead
    {
        /// <summary>
        /// Идентификатор точки учета, по которой получены мгновенные значения
        /// </summary>
        public int MeasurePointId { get; set; }
        /// <summary>
        /// Информация о прочитанных значениях потребления
        /// </summary>
        public MeasurePointDataConsumptionRecord Consumption { get; set; }
    }
}
