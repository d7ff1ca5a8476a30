/*
 * Holds a save reply carrying a report template, and a request to update a template's title and
 * comment.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class EditReportTemplateResponse : BaseSaveResponseParameters
    {
        public ReportTemplate ReportTemplate { get; set; }
    }

    public class EditReportTemplateDescriptionRequest
    {
        [Required]
        public string Title { get; set; }


        /// <summary>
        /// Comment defaults to empty text rather than null.
        /// </summary>
        public string Comment { get; set; } = string.Empty;
    }
}
