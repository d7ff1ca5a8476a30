/*
 * Save reply carrying the saved report parameter property, on top of the base save reply fields.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class SaveReportParameterPropertyResponseParameters:BaseSaveResponseParameters
    {
        public ReportParameterProperty ReportParameterProperty { get; set; }
    }
}
