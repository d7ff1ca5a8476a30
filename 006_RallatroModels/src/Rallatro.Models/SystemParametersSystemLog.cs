using Rallatro.Logging;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры системного журнала событий
    /// </summary>
    public class SystemParametersSystemLog
    {
        /// <summary>
        /// Идентификаторы событий, которые не требуется записывать в журнал
        /// </summary>
        public SystemLogEventId[] DisabledEvents { get; set; }
    }
}
