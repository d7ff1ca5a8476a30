/*
 * Reads or deletes one generated report by numeric id.
 */
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Reporting
{
    public static class GeneratedReportExtensions
    {
        public static Task<GenerateReportResponseParameters> GetGeneratedReportById(this RestClient client, int id)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/GeneratedReports/{id}");
            // The id is interpolated directly into the path.
            return client.GetAsync<GenerateReportResponseParameters>(builder.ToString());
        }

        public static Task DeleteGeneratedReport(this RestClient client, int id)
        {
            // Deletion goes through DeleteByIdAsync, which also sends force=false.
            return client.DeleteByIdAsync("Reporting/GeneratedReports", id);
        }
    }
}
