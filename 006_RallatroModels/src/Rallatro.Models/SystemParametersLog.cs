using Rallatro.Logging;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры общего системного журнала работы сервера
    /// </summary>
    public class SystemParametersLog
    {
        /// <summary>
        /// Разрешить запись в лог отладочных сообщений
        /// </summary>
        public bool LogDebugMessages { get; set; }

        /// <summary>
        /// Параметры системного журнала событий
        /// </summary>
        public SystemParametersSystemLog SystemLog { get; set; }
    }
}
