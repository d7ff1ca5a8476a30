/*
 * Delivery channels as bit flags from 0x1 to 0x20, so several can be combined; for example, Sms |
 * Email is 6. NotificationCenter has no description.
 */
using System.ComponentModel;

namespace Rallatro
{
    [System.Flags]
    public enum NotificationMethod
    {
        None = 0,

        NotificationCenter = 0x1,

        [Description("SMS-сообщение")]
        Sms = 0x2,

        [Description("Электронная почта")]
        Email = 0x4,

        [Description("Всплывающее окно")]
        Popup = 0x8,

        [Description("Telegram")]
        Telegram = 0x10,

        [Description("Мобильное приложение")]
        Mobile = 0x20
    }
}
