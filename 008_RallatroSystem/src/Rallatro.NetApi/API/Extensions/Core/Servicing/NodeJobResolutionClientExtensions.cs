/*
 * Create, read, update and delete extension methods on RestClient for node job resolutions under
 * the Core/NodeJobResolutions route. The list read and create use the bare route. Update puts the
 * resolution's Id in the path and sends the whole object by PUT. Delete passes the identifier's
 * Value and a force flag to DeleteByIdAsync. Create and update return the server's
 * BaseSaveResponseParameters.
 */
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Http.Core;

namespace Rallatro.Http.Core
{
    public static class NodeJobResolutionExtensions
    {
        public static Task<NodeJobResolution[]> GetNodeJobResolutions(this RestClient client)
        {
            var route = ApiRouteBuilder.CreateDefault("Core/NodeJobResolutions");
            return client.GetAsync<NodeJobResolution[]>(route.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateNodeJobResolution(this RestClient client, NodeJobResolution resolution)
        {
            var route = ApiRouteBuilder.CreateDefault("Core/NodeJobResolutions");
            return client.PostAsync<BaseSaveResponseParameters>(route.ToString(), resolution);
        }

        public static Task<BaseSaveResponseParameters> UpdateNodeJobResolution(this RestClient client, NodeJobResolution resolution)
        {
            // The path id is taken from the object itself, so a resolution must carry its Id
            // before it is updated.
            var route = ApiRouteBuilder.CreateDefault($"Core/NodeJobResolutions/{resolution.Id}");
            return client.PutAsync<BaseSaveResponseParameters>(route.ToString(), resolution);
        }

        public static Task DeleteNodeJobResolution(this RestClient client, EntityIdentifier id, bool force)
        {
            return client.DeleteByIdAsync("Core/NodeJobResolutions", id.Value, force);
        }
    }
}
