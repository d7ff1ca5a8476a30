/*
 * Creates, updates, deletes and lists report parameter properties. Update reads the id from the
 * request object. Delete can pass a force flag. Listing filters by report type and entity, placed
 * in the path as enum names.
 */
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Reports;
using ReportParameterProperty = Rallatro.Models.ReportParameterProperty;

namespace Rallatro.Http.Reporting
{
    public static class ReportParameterPropertyExtensions
    {
        public static Task<SaveReportParameterPropertyResponseParameters> CreateReportParameterProperty(this RestClient client, ReportParameterProperty request)
        {
            var builder = ApiRouteBuilder.CreateDefault("Reporting/ReportParameterProperties");
            // Create posts to the collection route with the property in the body.
            return client.PostAsync<SaveReportParameterPropertyResponseParameters>(builder.ToString(), request);
        }

        public static Task<SaveReportParameterPropertyResponseParameters> UpdateReportParameterProperty(this RestClient client, ReportParameterProperty request)
        {
            // request.Id builds the path, so a null request throws NullReferenceException here.
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/ReportParameterProperties/{request.Id}");
            return client.PutAsync<SaveReportParameterPropertyResponseParameters>(builder.ToString(), request);
        }

        public static Task DeleteReportParameterProperty(this RestClient client, int id, bool force)
        {
            // force passes through to DeleteByIdAsync, which adds it to the query string.
            return client.DeleteByIdAsync("Reporting/ReportParameterProperties", id, force);
        }

        public static Task<ReportParameterProperty[]> GetReportParameterProperties(this RestClient client, ReportType reportType, ReportEntity reportEntity)
        {
            // Both enums are interpolated with ToString, giving path segments of the form
            // {reportType}/{reportEntity}.
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/ReportParameterProperties/{reportType}/{reportEntity}");
            return client.GetAsync<ReportParameterProperty[]>(builder.ToString());
        }
    }
}
