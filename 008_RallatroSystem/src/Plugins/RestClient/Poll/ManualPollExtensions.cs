/*
 * Starts a remote console session for one piece of equipment by posting the request to a path that
 * carries the equipment id.
 */
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro.Http.Poll
{
    public static class ManualPollExtensions
    {
        public static Task<ManualPollResponseParameters> StartRemoteConsole(this RestClient client, int equipmentId, PollRemoteConsoleRequestParameters request)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Poll/ManualPoll/RemoteConsole/{equipmentId}");
            return client.PostAsync<ManualPollResponseParameters>(builder.ToString(), request);
        }
    }
}
