namespace Rallatro.Administration
{
    /// <summary>
    /// Параметры тестирования SMTP
    /// </summary>
    public class SendSmtpTestMessageOptions
    {
        /// <summary>
        /// Адрес электронной почты для тестового сообщения
        /// </summary>
        public string EmailAddress { get; set; }
    }
}
