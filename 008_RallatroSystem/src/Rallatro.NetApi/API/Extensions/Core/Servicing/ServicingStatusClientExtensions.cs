/*
 * Create, read, update and delete extension methods for servicing statuses, all sharing the one
 * route string held in _routeString. Reads and creates use the bare route. Update appends the
 * status Id through AddRoute and sends the status by PUT. Delete passes the identifier's Value to
 * DeleteByIdAsync without a force flag.
 */
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Http.Core;

namespace Rallatro.Http.Core
{
    public static class ServicingStatusExtensions
    {
        /// <summary>
        /// Shared base path for every call below; changing it moves all four operations together.
        /// </summary>
        private static readonly string _routeString = "Core/ServicingStatuses";

        public static Task<ServicingStatus[]> GetServicingStatusList(this RestClient client)
        {
            var route = ApiRouteBuilder.CreateDefault(_routeString);
            return client.GetAsync<ServicingStatus[]>(route.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateServicingStatus(this RestClient client, ServicingStatus status)
        {
            var route = ApiRouteBuilder.CreateDefault(_routeString);
            return client.PostAsync<BaseSaveResponseParameters>(route.ToString(), status);
        }

        public static Task<BaseSaveResponseParameters> UpdateServicingStatus(this RestClient client, ServicingStatus status)
        {
            var route = ApiRouteBuilder.CreateDefault(_routeString).AddRoute(status.Id);
            return client.PutAsync<BaseSaveResponseParameters>(route.ToString(), status);
        }

        public static Task DeleteServicingStatus(this RestClient client, EntityIdentifier id)
        {
            return client.DeleteByIdAsync(_routeString, id.Value);
        }
    }
}
