/*
 * Adds a report identifier to the shared report request fields.
 */
namespace Rallatro.Interop
{
    public class BaseGenerateReportRequestParameters: BaseReportRequestParameters
    {
        public int ReportId { get; set; }
    }
}
