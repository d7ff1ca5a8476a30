using Rallatro.Core;
using Rallatro.Models.Annotations;
using Rallatro.Reports;

namespace Rallatro.Models
{
    /// <summary>
    /// Defines a task that performs generating and mailing report.
    /// </summary>
    [DocIgnore]
    public class ReportingTask
    {
        /// <summary>
        /// Gets or sets value that defines one or many measure point service types
        /// to generate reports for.
        /// </summary>
        public SystemType MeasurePointSystems { get; set; }

        /// <summary>
        /// Gets or sets identifier of the report to generate.
        /// </summary>
        [EntityId]
        public int ReportId { get; set; }

        /// <summary>
        /// Gets or sets the report file format.
        /// </summary>
        public ReportExportFormat MailingFileFormat { get; set; }

        /// <summary>
        /// Gets or sets value that defines file splitting mode.
        /// </summary>
        public ReportSplitMode MailingFileSplitMode { get; set; }

        /// <summary>
        /// Gets or sets value that defines the path to a destination directory on local disk.
        /// </summary>
        public string ReportSaveDirectory { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets value that defines whether the files should be saved.
        /// </summary>
        public bool SaveReport { get; set; }

        /// <summary>
        /// Gets or sets value that defines whether the mailing subtask should be performed.
        /// </summary>
        public bool MailingEnabled { get; set; }

        /// <summary>
        /// XML representation of <see cref="ReportExportSettings"/> object used for additional report requests.
        /// </summary>
        public string ExportOptions { get; set; }

        /// <summary>
        /// Gets or sets whether the report file(s) should be packed before mailing or not.
        /// </summary>
        public bool PackAttachments { get; set; }

        /// <summary>
        /// Gets or sets a value that defines whether the report file(s) may be overwritten
        /// if those exist already.
        /// </summary>
        public bool OverwriteExistingFiles { get; set; }

        /// <summary>
        /// Gets or sets a collection of emails to mail reports to.
        /// </summary>
        public string[] MailList { get; set; }

        /// <summary>
        /// Gets or sets message subject.
        /// </summary>
        public string MailSubject { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets message body.
        /// </summary>
        public string MailMessage { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets whether created reports should be sent for approval.
        /// </summary>
        public bool RequiresApproval { get; set; }

        /// <summary>
        /// Gets or sets a boolean value that controls whether this task will be skipped when not having
        /// enough source data.
        /// </summary>
        public bool SkipOnMissingData { get; set; }

        /// <summary>
        /// Gets or sets identifier of a user to notify when approval doesn't pass on sent reports.
        /// </summary>
        public int? NotifyTrusteeId { get; set; }

        /// <summary>
        /// Gets or sets the message to use when notifying trustee.
        /// </summary>
        public string NotifyMessage { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, like ReportOptions.RegisterTemplateId. Unlike the string members above that
        /// default to an empty string, ExportOptions and MailList start as null, so code reading a
        /// freshly created task has to handle null for them.
        /// </summary>
        public int? RegisterTemplateId { get; set; }
    }
}
