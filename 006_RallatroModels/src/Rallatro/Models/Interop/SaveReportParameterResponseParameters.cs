/*
 * Save reply carrying the saved report parameter, on top of the base save fields.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class SaveReportParameterResponseParameters: BaseSaveResponseParameters
    {
        public ReportParameter ReportParameter { get; set; }
    }
}
