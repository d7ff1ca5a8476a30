/*
 * Serializable request that filters report templates by report type and entity, together with the
 * response that carries the resulting template list.
 */
using Rallatro.Serialization;
using Rallatro.Reports;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetReportListRequestParameters
    {
        public ReportType ReportType;
        public ReportEntity ReportEntity;
    }

    [RallatroSerializable]
    public class GetReportListResponseParameters
    {
        public ReportTemplateObject[] ReportList;
    }
}
