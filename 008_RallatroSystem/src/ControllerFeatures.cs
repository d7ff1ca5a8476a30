using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Возможности концентраторов.
    /// </summary>
    [Flags]
    public enum ControllerFeatures
    {
        /// <summary>
        /// Пусто.
        /// </summary>
        None = 0,

        /// <summary>
        /// Концентратор поддерживает остановку GPRS-сессии командой "Stop".
        /// </summary>
        GprsSupportsStopCommand = 1,

        /// <summary>
        /// Концентратор поддерживает конкурентный доступ, например, может принимать входящие звонки в то время,
        /// как на него подключены по TCP/IP.
        /// </summary>
        SupportsConcurrentReading = 2
    }
}
