using System;
using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Вид канала связи.
    /// </summary>
    [Flags]
    public enum CommunicationLink : byte
    {
        /// <summary>
        /// Не определено.
        /// </summary>
        [Description("Не определено")]
        None = 0,

        /// <summary>
        /// Прямое подключение.
        /// </summary>
        [Description("Прямое подключение")]
        Direct = 1,

        /// <summary>
        /// Коммутируемая линия связи.
        /// </summary>
        [Description("Коммутируемая линия")]
        Dialup = 0x02,

        /// <summary>
        /// Мобильная сеть GSM (голос, SMS).
        /// </summary>
        [Description("Сеть GSM")]
        Gsm = 0x04,

        /// <summary>
        /// Мобильная сеть GPRS.
        /// </summary>
        [Description("GPRS")]
        Gprs = 0x08,

        /// <summary>
        /// Интернет.
        /// </summary>
        [Description("Интернет")]
        Ip = 16,

        /// <summary>
        /// Сеть NB-IoT.
        /// </summary>
        [Description("NB-IoT")]
        NBIoT = 0x20,

        /// <summary>
        /// Интеграция.
        /// </summary>
        [Description("Интеграция")]
        Integration = 0x40
    }
}
