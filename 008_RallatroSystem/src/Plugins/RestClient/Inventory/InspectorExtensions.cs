/*
 * Provides create, read, update and delete calls for inventory inspectors. Each method builds its
 * path from a new base route. The list and single-item reads return response-parameter wrappers
 * rather than bare Inspector objects.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Models.Interop.Inventory;

namespace Rallatro.Http.Inventory
{
    public static class InspectorExtensions
    {
        private static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Inventory/Inspectors");

        public static Task<GetInspectorListResponseParameters> GetInspectorsList(this RestClient client)
        {
            // The list is deserialized into GetInspectorListResponseParameters rather than an
            // array, unlike the customer and supplier lists.
            return client.GetAsync<GetInspectorListResponseParameters>(BaseRoute.ToString());
        }

        public static Task<GetInspectorResponseParameters> GetInspector(this RestClient client, int id)
        {
            // The int id is appended directly as the last path segment.
            var builder = BaseRoute.AddRoute(id);
            return client.GetAsync<GetInspectorResponseParameters>(builder.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateInspector(this RestClient client, Inspector inspector)
        {
            // A null inspector throws before the route is built.
            if (inspector == null)
                throw new ArgumentNullException(nameof(inspector));
            return client.PostAsync<BaseSaveResponseParameters>(BaseRoute.ToString(), inspector);
        }

        public static Task<BaseSaveResponseParameters> UpdateInspector(this RestClient client, Inspector inspector)
        {
            if (inspector == null)
                throw new ArgumentNullException(nameof(inspector));
            // The route id comes from inspector.Id, so update and body always refer to the same
            // inspector.
            var builder = BaseRoute.AddRoute(inspector.Id);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), inspector);
        }

        public static Task DeleteInspector(this RestClient client, int id)
        {
            // The delete path is the base route plus the id, with no force parameter.
            return client.DeleteAsync(BaseRoute.AddRoute(id).ToString());
        }
    }
}
