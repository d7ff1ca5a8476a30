using System;
using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Тип вызова, поддерживаемый на оборудовании.
    /// </summary>
    [Flags]
    public enum GsmCallType : byte
    {
        /// <summary>
        /// Не используется.
        /// </summary>
        [Description("Не используется")]
        None = 0,

        /// <summary>
        /// Голосовой вызов.
        /// </summary>
        [Description("Голосовой вызов")]
        Voice = 1,

        /// <summary>
        /// CSD-вызов.
        /// </summary>
        [Description("CSD-вызов")]
        Csd = 2,

        /// <summary>
        /// SMS-сообщение.
        /// </summary>
        [Description("SMS-сообщение")]
        Sms = 4
    }
}
