/*
 * Reads poll services, either the full array or one service by identifier interpolated into the
 * path.
 */
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Poll
{


    public static class PollServiceExtensions
    {
        public static Task<PollService[]> GetPollServices(this RestClient client)
        {
            var builder = ApiRouteBuilder.CreateDefault("Poll/PollServices");
            // The plain route with no parameters returns every poll service as an array.
            return client.GetAsync<PollService[]>(builder.ToString());
        }

        public static Task<PollService> GetPollServiceById(this RestClient client, EntityIdentifier id)
        {
            // The EntityIdentifier is turned into the path segment by string interpolation.
            var builder = ApiRouteBuilder.CreateDefault($"Poll/PollServices/{id}");
            return client.GetAsync<PollService>(builder.ToString());
        }
    }
}
