using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет данные по нештатной ситуации.
    /// </summary>
    public class IncidentData
    {
        /// <summary>
        /// Получает исполненные объемы/расходы.
        /// </summary>
        public MeasurePointConsumptionRecordCollection Consumption { get; }

        /// <summary>
        /// Идентификатор точки учета.
        /// </summary>
        public int MeasurePointId { get; }
        
        /// <summary>
        /// Название точки учета.
        /// </summary>
        public string MeasurePointTitle { get; }
        
        /// <summary>
        /// Вид энергоносителя.
        /// </summary>
        public ResourceKind MeasurePointResource { get; }

        /// <summary>
        /// All values are stored as given, without null checks.
        /// </summary>
        internal IncidentData(MeasurePointConsumptionRecordCollection consumption, int measurePointId,
            string measurePointTitle, ResourceKind resource)
        {
            Consumption = consumption;
            MeasurePointId = measurePointId;
            MeasurePointTitle = measurePointTitle;
            MeasurePointResource = resource;
        }
    }
}
