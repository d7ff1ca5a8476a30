/*
 * Drives poll tasks: deletes a forced task, sets priority, and starts or stops a task. The action
 * and its argument are encoded in the path, and the requests carry no body.
 */
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Common;

namespace Rallatro.Http.Poll
{
    public static class PollTaskExtensions
    {
        public static Task DeleteForcedPollTask(this RestClient client, EntityIdentifier id)
        {
            // Deletes under the Forced sub-route by numeric value; force=false is still appended
            // by DeleteByIdAsync.
            return client.DeleteByIdAsync("Poll/PollTasks/Forced", id.Value);
        }

        public static Task SetPollTaskPriority(this RestClient client, EntityIdentifier id, PollTaskPriority priority)
        {
            // The priority enum is interpolated into the path through its ToString form.
            var builder = ApiRouteBuilder.CreateDefault($"Poll/PollTasks/{id}/Priority/{priority}");
            return client.PutAsync(builder.ToString(), null);
        }

        public static Task StartPollTask(this RestClient client, EntityIdentifier id)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Poll/PollTasks/{id}/Start");
            // Start and stop are POSTs with a null body; only the path tells them apart.
            return client.PostAsync(builder.ToString(), null);
        }

        public static Task StopPollTask(this RestClient client, EntityIdentifier id)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Poll/PollTasks/{id}/Stop");
            return client.PostAsync(builder.ToString(), null);
        }
    }
}
