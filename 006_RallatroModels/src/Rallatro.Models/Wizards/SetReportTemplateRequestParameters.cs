/*
 * Assigns a report template id, which may be null, to a report id.
 */
using Rallatro.Models.Annotations;

namespace Rallatro.Interop;

public class SetReportTemplateRequestParameters
{
    [EntityId]
    public int ReportId { get; set; }

    [EntityId]
    public int? ReportTemplateId { get; set; }
}
