/*
 * Manages report parameters, each identified by a report id and a property id or property name.
 * Create and update use the path {reportId}/{propertyId}. Delete and get-by-id insert an Id
 * segment between the two numbers. Lookup by name uses a Name segment instead. Mixing these
 * patterns addresses a different endpoint.
 */
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Reporting
{
    public static class ReportParameterExtensions
    {
        public static Task<SaveReportParameterResponseParameters> CreateReportParameter(this RestClient client, int reportId, int propertyId, string value)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/ReportParameters/{reportId}/{propertyId}");
            // The value string is the only field sent; the ids travel in the path.
            var request = new EditReportParameterRequestParameters
            {
                Value = value
            };
            // POST creates the parameter; the server's save response is deserialized from the
            // body.
            return client.PostAsync<SaveReportParameterResponseParameters>(builder.ToString(), request);
        }

        public static Task<SaveReportParameterResponseParameters> UpdateReportParameter(this RestClient client, int reportId, int propertyId, string value)
        {
            // Same path and body as create; only the HTTP verb differs.
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/ReportParameters/{reportId}/{propertyId}");
            var request = new EditReportParameterRequestParameters
            {
                Value = value
            };
            // PUT replaces the existing value for that report and property.
            return client.PutAsync<SaveReportParameterResponseParameters>(builder.ToString(), request);
        }

        public static Task DeleteReportParameter(this RestClient client, int reportId, int propertyId)
        {
            // The Id segment separates lookup by numeric property id from lookup by name.
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/ReportParameters/{reportId}/Id/{propertyId}");
            return client.DeleteAsync(builder.ToString());
        }

        public static Task<ReportParameter> GetReportParameterByPropertyId(this RestClient client, int reportId, int propertyId)
        {
            // Same path shape as delete, read with GET.
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/ReportParameters/{reportId}/Id/{propertyId}");
            return client.GetAsync<ReportParameter>(builder.ToString());
        }

        public static Task<ReportParameter> GetReportParameterByPropertyName(this RestClient client, int reportId, string propertyName)
        {
            // The property name is interpolated into the path as given.
            var builder = ApiRouteBuilder.CreateDefault($"Reporting/ReportParameters/{reportId}/Name/{propertyName}");
            return client.GetAsync<ReportParameter>(builder.ToString());
        }
    }
}
