/*
 * Scheduled report generation task. Validation requires the title, schedule and reporting
 * settings, while the period, signature and balance groups are optional.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class ReportGeneratingTaskObject
    {
        public int Id { get; set; }
        
        [Required]
        public string Title { get; set; }

        [Required]
        public Schedule Schedule { get; set; }

        public TaskPeriodSettings Period { get; set; }

        public SignatureSettings Signature { get; set; }

        [Required]
        public ReportingTask ReportingSettings { get; set; }

        public int[] BalanceGroupIds { get; set; }
    }
}
