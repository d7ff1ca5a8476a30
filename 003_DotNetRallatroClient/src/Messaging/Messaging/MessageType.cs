using System.ComponentModel;

namespace Rallatro.Messaging
{
    /// <summary>
    /// Тип посылаемого сообщения.
    /// </summary>
    public enum MessageType : byte
    {
        /// <summary>
        /// Сообщение электронной почты.
        /// </summary>
        [Description("Сообщение электронной почты")]
        Email = 0,

        /// <summary>
        /// SMS-сообщение.
        /// </summary>
        [Description("SMS-сообщение")]
        Sms = 1,

        /// <summary>
        /// Telegram.
        /// </summary>
        [Description("Telegram")]
        Telegram = 2,

        /// <summary>
        /// Мобильное приложение
        /// </summary>
        [Description("Мобильное приложение")]
        Mobile = 3
    }
}
