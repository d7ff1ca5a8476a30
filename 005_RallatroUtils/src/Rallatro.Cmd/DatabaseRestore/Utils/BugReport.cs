/*
 * Collects an error message, an exception, a screenshot, an optional attachment and system details
 * into a property dictionary, then sends them as one exception record through a telemetry client.
 * The constructor fills the dictionary once and calls virtual hooks that derived classes can
 * override. Recipient, attachment, e-mail and description are set afterwards and are written into
 * the dictionary again by SendReportAsync. SendReportAsync then tracks, flushes and raises the
 * completion event. ToString renders the same data as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rallatro.Telemetry;
using Rallatro.Telemetry.Utils;
using Rallatro.Utils;
using Task = System.Threading.Tasks.Task;

namespace Rallatro.Common
{
    public class BugReport : IDisposable
    {
        public static string ContactInfo = null;

        static string HardwareInfo = string.Empty;

        TelemetryClient telemetry;

        private string dateTime;
        public byte[] Screenshot;

        public string Message;
        private Exception exception;

        public string UserDescription;
        public string UserEmail;

        private string attachmentFileName;
        private byte[] attachmentContent;

        private Dictionary<string, string> properties;

        public void SetAttachment(byte[] attachmentContent, string attachmentFileName)
        {
            this.attachmentContent = attachmentContent;
            this.attachmentFileName = attachmentFileName;
        }

        public string RecepientId { get; set; }        

        public event EventHandler SendBugreportComlete;

        /// <summary>
        /// Copied into TelemetryUtils.RegistrationInfo each time a report is built, so it must be
        /// set before construction.
        /// </summary>
        public static string RegistrationInfo = "<нет подключения к серверу>";

        /// <summary>
        /// Throws KeyNotFoundException if the filled properties have no applicationTitle entry.
        /// </summary>
        public string ApplicationTitle { get { return properties["applicationTitle"]; } }

        public BugReport(TelemetryClient telemetry, string message, Exception exception, byte[] screenshot)
        {
            this.telemetry = telemetry;

            try
            {
                dateTime = string.Format("{0} ({1})", DateTime.Now, TimeZoneInfo.Local.StandardName);
            }
            catch { }

            try
            {
                // A null or empty message leaves Message null; if normalization throws, the raw
                // message is kept.
                if (!string.IsNullOrEmpty(message))
                {
                    Message = NormalizeNewLines(message);
                }
            }
            catch
            {
                Message = message;
            }
            this.exception = exception;
            this.Screenshot = screenshot;            

            // Called from the constructor, so overrides of the virtual hooks run before a derived
            // constructor body.
            properties = FillTelemetryContextProperties();
        }

        protected virtual string GetOpenedFormsInfo()
        {
            return null;
        }

        private Dictionary<string, string> FillTelemetryContextProperties()
        {
            var properties = new Dictionary<string, string>();            

            TelemetryUtils.RegistrationInfo = RegistrationInfo;
            TelemetryUtils.FillSystemInfoProperties(properties);            
            TelemetryUtils.FillGuiResources(properties);

            // At construction RecepientId and the attachment are still unset, so this entry is
            // null and the attachment branch is skipped; SendReportAsync fills them later.
            properties["recipiendId"] = RecepientId;
            properties["openedforms"] = GetOpenedFormsInfo();

            var sbAdditionalSystemInfo = new StringBuilder();

            var displayInfo = GetDisplayInfo();

            if (!string.IsNullOrEmpty(displayInfo))
            {
                sbAdditionalSystemInfo.AppendLine(displayInfo);
            }

            var printerInfo = GetPrintersInfo();

            if (!string.IsNullOrEmpty(printerInfo))
            {
                sbAdditionalSystemInfo.AppendLine(printerInfo);
            }

            properties["additionalSystemInfo"] = sbAdditionalSystemInfo.ToString();

            if (Screenshot != null)
            {
                TelemetryUtils.AddByteArrayProperty(properties, Screenshot, "screenshot");
            }

            if (attachmentContent != null)
            {
                TelemetryUtils.FillAttachmentProperties(properties, attachmentContent, attachmentFileName);
            }

            return properties;
        }

        public async Task SendReportAsync()
        {
            // Rewritten here because the caller sets these members after the constructor filled
            // the dictionary.
            properties["recipiendId"] = RecepientId;
            if (attachmentContent != null)
            {
                TelemetryUtils.FillAttachmentProperties(properties, attachmentContent, attachmentFileName);
            }
            properties["useremail"] = UserEmail;
            properties["userdescription"] = UserDescription;
            // A report counts as tracked by the user only when a description was entered.
            properties["IsTrackedByUser"] = string.IsNullOrEmpty(UserDescription) ? "no" : "yes";

            // If tracking throws, the flush and the completion event are skipped and the exception
            // reaches the awaiting caller.
            await telemetry.TrackException(exception, Message, properties);

            telemetry.Flush();

            SendBugreportComlete?.Invoke(this, EventArgs.Empty);
        }

        protected virtual String GetDisplayInfo()
        {
            return string.Empty;
        }

        protected virtual String GetPrintersInfo()
        {
            return string.Empty;
        }

        /// <summary>
        /// Replaces each line feed that has no carriage return before it; on Windows "a\nb\r\nc"
        /// becomes "a\r\nb\r\nc" and the existing CRLF stays unchanged.
        /// </summary>
        public static String NormalizeNewLines(String sourceString)
        {
            return Regex.Replace(sourceString, @"(?<!\r)\n", Environment.NewLine);
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("Сообщение:");
            stringBuilder.AppendLine(Message);
            stringBuilder.AppendLine();

            stringBuilder.AppendLine("Описание действий пользователя:");
            stringBuilder.AppendLine(UserDescription);
            stringBuilder.AppendLine();

            stringBuilder.AppendLine("Исключение:");
            stringBuilder.AppendLine(exception.Dump());
            stringBuilder.AppendLine();

            // Skips the screenshot and attachment entries and prints every other entry as its key,
            // its value and a blank line.
            foreach (var prop in properties)
            {
                if (prop.Key == "attachment") continue;
                if (prop.Key == "screenshot") continue;

                stringBuilder.AppendLine(prop.Key + ":");
                stringBuilder.AppendLine(prop.Value);
                stringBuilder.AppendLine();
            }

            return stringBuilder.ToString();
        }

        #region IDisposable Members

        bool disposed = false;
        /// <summary>
        /// Only drops the byte-array references, and repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                attachmentContent = null;
                Screenshot = null;
                disposed = true;
            }
        }

        #endregion IDisposable Members
    }
}
