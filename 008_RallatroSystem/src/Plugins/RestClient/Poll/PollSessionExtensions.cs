/*
 * Queries poll sessions by task, by port, by equipment within a time range, or by time range
 * alone, and reads one session's log. Every query starts from the same base builder. It then
 * appends path segments in a fixed order, and the endpoint meaning depends on that order.
 */
using System;
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Poll
{
    public static class PollSessionExtensions
    {
        /// <summary>
        /// Returns a new builder per call so chained AddRoute calls never stack onto an earlier
        /// query.
        /// </summary>
        private static ApiRouteBuilder GetDefaultBuilder()
        {
            return ApiRouteBuilder.CreateDefault("Poll/PollSessions");
        }

        public static Task<PollSession[]> GetPollSessionsForTask(this RestClient client, EntityIdentifier taskId)
        {
            // Passes the EntityIdentifier itself to AddRoute, unlike other files that pass
            // id.Value.
            var builder = GetDefaultBuilder().AddRoute("Task").AddRoute(taskId);
            return client.GetAsync<PollSession[]>(builder.ToString());
        }

        public static Task<PollSession[]> GetPollSessionsForPort(this RestClient client, EntityIdentifier portId)
        {
            var builder = GetDefaultBuilder().AddRoute("PollPort").AddRoute(portId);
            return client.GetAsync<PollSession[]>(builder.ToString());
        }

        public static Task<PollSession[]> GetPollSessionsForEquipment(this RestClient client, EntityIdentifier equipmentId, DateTime start, DateTime end)
        {
            // The order is Equipment, id, start, end; swapping start and end changes the range the
            // path describes.
            var builder = GetDefaultBuilder().AddRoute("Equipment").AddRoute(equipmentId).AddRoute(start).AddRoute(end);
            return client.GetAsync<PollSession[]>(builder.ToString());
        }

        public static Task<PollSession[]> GetPollSessions(this RestClient client, DateTime start, DateTime end)
        {
            // Without a filter segment the path is just start then end after the base route.
            var builder = GetDefaultBuilder().AddRoute(start).AddRoute(end);
            return client.GetAsync<PollSession[]>(builder.ToString());
        }

        public static Task<PollSessionLogMessage[]> GetPollSessionLog(this RestClient client, EntityIdentifier sessionId)
        {
            // The session id comes before Log, giving PollSessions/{id}/Log.
            var builder = GetDefaultBuilder().AddRoute(sessionId).AddRoute("Log");
            return client.GetAsync<PollSessionLogMessage[]>(builder.ToString());
        }
    }
}
