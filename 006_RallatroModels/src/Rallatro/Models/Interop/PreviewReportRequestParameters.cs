/*
 * Report preview request: the shared report fields plus a template that validation requires.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class PreviewReportRequestParameters : BaseReportRequestParameters
    {
        [Required]
        public ReportTemplate ReportTemplate { get; set; }
    }
}
