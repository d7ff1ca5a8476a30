using System.ComponentModel.DataAnnotations;
using Rallatro.Reports;

namespace Rallatro.Models
{
    public class ExportTaskSettings
    {
        /// <summary>
        /// Defines <see cref="ReportSplitMode"/> that is applied when generating the reports.
        /// </summary>
        public ReportSplitMode FileSplitMode { get; set; }

        /// <summary>
        /// Objects to generate reports for. This is an array of <see cref="NodeSectionPair"/> describing
        /// a list of <see cref="NodeSectionType"/> along with identifiers of objects belonging to those types.
        /// If no type at all is provided, the server tries to determine type of each identifier automatically.
        /// </summary>
        [Required]
        public int[] Nodes { get; set; }

        /// <summary>
        /// Gets or sets <see cref="ExportType"/> of resulting report file.
        /// </summary>
        public ExportType Format { get; set; }

        /// <summary>
        /// Contains settings for Low Level XML export task.
        /// </summary>
        public Xml80020ExportOptions Xml800020Options { get; set; }

        /// <summary>
        /// Contains settingse for DBF export task.
        /// </summary>
        public DbfExportOptions DbfExportOptions { get; set; }

        /// <summary>
        /// Defaults to a new instance, so the Required check passes when a payload omits it. An
        /// explicit null still fails validation.
        /// </summary>
        [Required]
        public TaskMailingSettings MailingSettings { get; set; } = new TaskMailingSettings();

        /// <summary>
        /// Same default-instance rule as MailingSettings. A fresh instance has Enabled false and
        /// Directory null.
        /// </summary>
        [Required]
        public TaskExportToDirectoryOptions ExportSettings { get; set; } = new TaskExportToDirectoryOptions();
    }
}
