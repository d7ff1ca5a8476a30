/*
 * Serializable response that carries a list of report objects.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetReportListResponse
    {
        public ReportObject[] ReportList;
    }
}
