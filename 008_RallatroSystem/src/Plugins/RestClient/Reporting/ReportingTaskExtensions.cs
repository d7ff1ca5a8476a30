/*
 * Lists and deletes automatic report-generating tasks under the Tasks/AutoReportingTasks route.
 */
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Reports;

namespace Rallatro.Http.Reporting
{
    public static class ReportingTaskExtensions
    {
        public static Task<GetReportGeneratingTaskListResponseParameters[]> GetReportGeneratingTasks(this RestClient client)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Tasks/AutoReportingTasks");
            // The response is an array of per-task response-parameter objects.
            return client.GetAsync<GetReportGeneratingTaskListResponseParameters[]>(builder.ToString());
        }

        public static Task DeleteReportingTask(this RestClient client, EntityIdentifier id)
        {
            // Deletes by id.Value, with force=false added by DeleteByIdAsync.
            return client.DeleteByIdAsync("Tasks/AutoReportingTasks", id.Value);
        }
    }
}
