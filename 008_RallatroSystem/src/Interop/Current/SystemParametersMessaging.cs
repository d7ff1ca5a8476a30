using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Contains an information for report and message delivery 
    /// by e-mail.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersMessaging
    {
        /// <summary>
        /// Gets or sets the port number of SMTP server.
        /// </summary>
        public ushort SmtpPort;

        /// <summary>
        /// Gets or sets whether the SMTP server uses SSL or not.
        /// </summary>
        public bool EnableSsl;

        /// <summary>
        /// Gets or sets the maximum number of packets in multipart
        /// SMS message.
        /// </summary>
        public byte MaxPartCountInMultipartSms = 1;

        /// <summary>
        /// Gets or sets the SMTP server address.
        /// </summary>
        public string SmtpServer = "";

        /// <summary>
        /// Gets or sets the SMTP account email address.
        /// </summary>
        public string SenderAddress = "";

        /// <summary>
        /// Gets or sets the SMTP account display name.
        /// </summary>
        public string SenderDisplayName = "";

        /// <summary>
        /// Gets or sets the SMTP account login.
        /// </summary>
        public string Login = "";

        /// <summary>
        /// Gets or sets the SMTP account password.
        /// </summary>
        public string Password = "";
    }
}
