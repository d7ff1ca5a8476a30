/*
 * RestClient extensions that fetch an incident by id and delete one, both using the Incidents
 * route under the default API version.
 */
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro.Http
{
    public static class IncidentExtensions
    {
        /// <summary>
        /// Запрашивает информацию о событии по идентификатору.
        /// </summary>
        public static Task<IncidentGetResponseParameters> GetIncidentById(this RestClient client, int id)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault($"Incidents/{id}");
            return client.GetAsync<IncidentGetResponseParameters>(apiRoute.ToString());
        }

        /// <summary>
        /// Unlike DeleteDivision, this passes no force flag to DeleteByIdAsync.
        /// </summary>
        public static Task DeleteIncident(this RestClient client, int incidentId)
            => client.DeleteByIdAsync("Incidents", incidentId);
    }
}
