/*
 * Serializable pairing of a report with its report template.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeReportObject
    {
        public ReportObject Report;
        public ReportTemplateObject Template;
    }
}
