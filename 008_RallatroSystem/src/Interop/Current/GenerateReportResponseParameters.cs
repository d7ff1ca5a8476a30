/*
 * Serializable response that carries the report template used and the generated report as raw
 * bytes.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GenerateReportResponseParameters
    {
        public ReportTemplateObject ReportTemplate;
        public Byte[] GeneratedReport;
    }
}
