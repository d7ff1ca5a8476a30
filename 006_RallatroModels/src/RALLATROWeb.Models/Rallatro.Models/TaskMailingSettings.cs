using Rallatro.Interop;

namespace Rallatro.Models
{
    /// <summary>
    /// MailSubject, MailMessage and MailList have no defaults and start as null, unlike
    /// ReportingTask, where subject and body default to empty strings.
    /// </summary>
    public class TaskMailingSettings
    {
        /// <summary>
        /// Gets or sets a boolean value that defines whether this task should be performed when running.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value that defines message subject.
        /// </summary>
        public string MailSubject { get; set; }

        /// <summary>
        /// Gets or sets a value that defines message body.
        /// </summary>
        public string MailMessage { get; set; }

        /// <summary>
        /// Gets or sets a value that defines whether to pack report(s) before mailing it/them.
        /// </summary>
        public bool PackAttachments { get; set; }

        /// <summary>
        /// Gets or sets a collection of receivers to send report(s).
        /// </summary>
        public MailListEntry[] MailList { get; set; }
    }
}
