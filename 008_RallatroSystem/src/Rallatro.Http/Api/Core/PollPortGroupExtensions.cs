/*
 * Gives RestClient list, create, update and delete calls for poll port groups. The base
 * "Poll/PollPortGroups" is kept as a constant string, and each method builds its route from it.
 */
using Rallatro.Interop;
using Rallatro.Models;
using System.Threading.Tasks;

namespace Rallatro.Http
{
    public static class PollPortGroupExtensions
    {
        private const string BaseRoute = "Poll/PollPortGroups";

        public static Task<PollPortGroup[]> GetPollPortGroupList(this RestClient client)
        {
            var route = ApiRouteBuilder.CreateDefault(BaseRoute);
            return client.GetAsync<PollPortGroup[]>(route.ToString());
        }

        public static Task DeletePollPortGroup(this RestClient client, int id)
        {
            // The force flag is fixed at false, so this method never asks DeleteByIdAsync for a
            // forced delete.
            return client.DeleteByIdAsync(BaseRoute, id, false);
        }

        public static Task<BaseSaveResponseParameters> CreatePollPortGroup(this RestClient client, PollPortGroup param)
        {
            var route = ApiRouteBuilder.CreateDefault(BaseRoute);
            return client.PostAsync<BaseSaveResponseParameters>(route.ToString(), param);
        }

        public static Task<BaseSaveResponseParameters> UpdatePollPortGroup(this RestClient client, PollPortGroup param)
        {
            // The id is placed in the route by string interpolation rather than AddRoute, giving
            // BaseRoute/{Id} taken from the group being sent.
            var route = ApiRouteBuilder.CreateDefault($"{BaseRoute}/{param.Id}");
            return client.PutAsync<BaseSaveResponseParameters>(route.ToString(), param);
        }
    }
}
