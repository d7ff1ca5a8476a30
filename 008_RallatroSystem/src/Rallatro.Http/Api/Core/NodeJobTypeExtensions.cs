/*
 * Adds RestClient extension methods that read, create, update and delete node job types. Each
 * method builds its route from the "Core/NodeJobTypes" base and hands it to a single RestClient
 * call. Get, update and delete append the id as an extra route segment, while create posts to the
 * bare base route.
 */
using Rallatro.Interop;
using Rallatro.Models;
using System.Threading.Tasks;

namespace Rallatro.Http
{
    public static class NodeJobTypeExtensions
    {
        /// <summary>
        /// CreateDefault runs on every call, so each method starts from the plain base route and
        /// added segments never pile up across calls.
        /// </summary>
        private static ApiRouteBuilder GetBaseRoute() => ApiRouteBuilder.CreateDefault("Core/NodeJobTypes");

        public static Task<NodeJobType> GetNodeJobType(this RestClient client, int id)
        {
            var route = GetBaseRoute().AddRoute(id);
            return client.GetAsync<NodeJobType>(route.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateNodeJobType(this RestClient client, NodeJobType type)
        {
            return client.PostAsync<BaseSaveResponseParameters>(GetBaseRoute().ToString(), type);
        }

        public static Task<BaseSaveResponseParameters> UpdateNodeJobType(this RestClient client, NodeJobType type)
        {
            // The id segment is taken from the object being sent, so the route and the body name
            // the same record.
            var route = GetBaseRoute().AddRoute(type.Id);
            return client.PutAsync<BaseSaveResponseParameters>(route.ToString(), type);
        }

        public static Task DeleteNodeJobType(this RestClient client, int id)
        {
            var route = GetBaseRoute().AddRoute(id);
            return client.DeleteAsync(route.ToString());
        }
    }
}
