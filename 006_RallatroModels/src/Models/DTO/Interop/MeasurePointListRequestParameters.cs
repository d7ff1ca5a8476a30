using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// MeasurePointIds is required but has no MinLength, so an empty array passes validation,
    /// unlike the batch requests.
    /// </summary>
    public class MeasurePointListRequestParameters
    {
        /// <summary>
        /// Идентификаторы точек учета
        /// </summary>
        [Required]
        public int[] MeasurePointIds { get; set; }

        /// <summary>
        /// Id соединения с SignalR клиентом, который должен получать информацию о состоянии групповой операции
        /// </summary>
        public string ProgressConnectionId { get; set; }
    }
}
