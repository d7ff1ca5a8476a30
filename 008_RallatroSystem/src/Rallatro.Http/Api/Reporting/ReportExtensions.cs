/*
 * Gives RestClient list, create, update and delete calls for reports under "Reporting/Reports".
 * Listing filters by report type and entity through query parameters and sends the wanted ids in
 * the body.
 */
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Reports;
using System.Collections.Generic;
using System.Threading.Tasks;
using Report = Rallatro.Models.Report;

namespace Rallatro.Http
{
    public static class ReportExtensions
    {
        public static Task<Report[]> GetReports(this RestClient client, ReportType reportType = ReportType.All, ReportEntity reportEntity = ReportEntity.All, IEnumerable<int> id = null)
        {
            // Parameter names come from nameof, so they are "reportType" and "reportEntity"; both
            // default to All.
            var apiRoute = ApiRouteBuilder.CreateDefault("Reporting/Reports")
                .AddParameter(nameof(reportType), reportType)
                .AddParameter(nameof(reportEntity), reportEntity);

            // The list is fetched with PUT so the ids can travel as a JSON body. A null id list is
            // replaced by an empty int array, so a body is always sent.
            if (id != null)
            {
                return client.PutAsync<Report[]>(apiRoute.ToString(), id);
            }

            return client.PutAsync<Report[]>(apiRoute.ToString(), new int[0]);
        }

        public static Task<BaseSaveResponseParameters> CreateReport(this RestClient client, Report report)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault("Reporting/Reports");
            return client.PostAsync<BaseSaveResponseParameters>(apiRoute.ToString(), report);
        }

        public static Task<BaseSaveResponseParameters> UpdateReport(this RestClient client, Report report)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault($"Reporting/Reports/{report.Id}");
            return client.PutAsync<BaseSaveResponseParameters>(apiRoute.ToString(), report);
        }

        public static Task DeleteReport(this RestClient client, EntityIdentifier id, bool force)
        {
            // Only id.Value reaches DeleteByIdAsync; force is passed through unchanged.
            return client.DeleteByIdAsync("Reporting/Reports", id.Value, force);
        }
    }
}
