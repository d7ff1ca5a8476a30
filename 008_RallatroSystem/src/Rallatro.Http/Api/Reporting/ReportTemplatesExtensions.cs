/*
 * Gives RestClient calls for report templates under "Reporting/ReportTemplates": fetch one by id,
 * list them filtered by report type and entity, request a new template, read where a template is
 * used, and delete. Ids arrive as EntityIdentifier, and the methods turn them into route text in
 * two ways: via Value or via the identifier itself.
 */
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Reports;
using System.Threading.Tasks;
using ReportTemplate = Rallatro.Models.ReportTemplate;

namespace Rallatro.Http
{
    public static class ReportTemplatesExtensions
    {
        public static Task<ReportTemplate> GetReportTemplateById(this RestClient client, EntityIdentifier reportTemplateId)
        {
            // The identifier's Value becomes the last route segment, as in the delete below.
            var apiRoute = ApiRouteBuilder.CreateDefault("Reporting/ReportTemplates")
                .AddRoute(reportTemplateId.Value);
            return client.GetAsync<ReportTemplate>(apiRoute.ToString());
        }

        public static Task<ReportTemplate[]> GetReportTemplates(this RestClient client, ReportType reportType = ReportType.All, ReportEntity reportEntity = ReportEntity.All)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault("Reporting/ReportTemplates")
                .AddParameter(nameof(reportType), reportType)
                .AddParameter(nameof(reportEntity), reportEntity);
            return client.GetAsync<ReportTemplate[]>(apiRoute.ToString());
        }

        /// <summary>
        /// The given template is sent with PUT to ".../New", and the server's template is returned
        /// rather than a save response.
        /// </summary>
        public static Task<ReportTemplate> GetNewReportTemplate(this RestClient client, ReportTemplate reportTemplate)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault("Reporting/ReportTemplates/New");
            return client.PutAsync<ReportTemplate>(apiRoute.ToString(), reportTemplate);
        }

        public static Task<ReportTemplateObjectUsing[]> GetReportTemplateUsage(this RestClient client, EntityIdentifier id)
        {
            // The identifier itself is interpolated, not id.Value, so the route text is whatever
            // EntityIdentifier's string form produces.
            var apiRoute = ApiRouteBuilder.CreateDefault($"Reporting/ReportTemplates/{id}/Usage");
            return client.GetAsync<ReportTemplateObjectUsing[]>(apiRoute.ToString());
        }

        public static Task DeleteReportTemplate(this RestClient client, EntityIdentifier id, bool force)
        {
            // force is passed through to DeleteByIdAsync together with id.Value.
            return client.DeleteByIdAsync("Reporting/ReportTemplates", id.Value, force);
        }
    }
}
