using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос списка измерительных точек.
    /// </summary>
    public class GetMeasurePointListResponseParameters
    {
        /// <summary>
        /// Список точек учета.
        /// </summary>
        public MeasurePoint[] MeasurePoints { get; set; }
        /// <summary>
        /// Информация о последнем чтении измерительных точек.
        /// </summary>
        public MeasurePointLastConsumptionParameters[] LastConsumption { get; set; }
        /// <summary>
        /// Список оборудования.
        /// </summary>
        public Equipment[] Equipment { get; set; }
        /// <summary>
        /// Список моделей оборудования.
        /// </summary>
        public EquipmentModel[] EquipmentModels { get; set; }
        /// <summary>
        /// Список заказчиков.
        /// </summary>
        public Customer[] Customers { get; set; }
    }
}
