using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// How many measure points share the servicing status given by ServicingStatusId.
    /// </summary>
    public class MeasurePointServicingStatusState
    {
        /// <summary>
        /// Число точек учета
        /// </summary>
        public int MeasurePointCount { get; set; }

        /// <summary>
        /// Название точки учета
        /// </summary>
        public string MeasurePointTitle { get; set; }

        /// <summary>
        /// Идентификатор статуса обслуживания
        /// </summary>
        public int ServicingStatusId { get; set; }
    }
}
