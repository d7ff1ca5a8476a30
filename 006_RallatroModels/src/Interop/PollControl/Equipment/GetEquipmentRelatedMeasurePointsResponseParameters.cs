using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос списка ТУ по списку оборудования.
    /// </summary>
    public class GetEquipmentRelatedMeasurePointsResponseParameters
    {
        /// <summary>
        /// Список точек учета.
        /// </summary>
        public MeasurePoint[] MeasurePoints { get; set; }

        /// <summary>
        /// Список точек учета, которые связаны с оборудованием.
        /// </summary>
        public MeasurePointEquipmentUsage[] EquipmentUsage { get; set; }
    }
}
