/*
 * Generated report result: the engine, the report bytes, a file name, an optional template
 * identifier and any errors.
 */
using System.Collections.Generic;
using Rallatro.Core.Reporting;

namespace Rallatro.Interop
{
    public class GenerateReportResponseParameters
    {
        public ReportingEngine ReportingEngine { get; set; }
        public byte[] GeneratedReport { get; set; }
        public string FileName { get; set; }
        public int? ReportTemplateId { get; set; }
        public ICollection<ResponseParameters> Errors { get; set; }
    }
}
