using Rallatro.Diag;
using Rallatro.Models;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на групповую операцию с ИС.
    /// </summary>
    public class IncidentBatchOperationRequestParameters
    {
        /// <summary>
        /// Список инцидентов для групповой операции.
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] Incidents { get; set; }

        /// <summary>
        /// Id соединения с SignalR клиентом, который получает информацию о состоянии групповой операции
        /// </summary>
        public string ProgressConnectionId { get; set; }
    }
}
