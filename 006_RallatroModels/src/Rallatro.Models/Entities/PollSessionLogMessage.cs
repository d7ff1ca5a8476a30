namespace Rallatro.Models
{
    /// <summary>
    /// Запись о событии, относящемся к сессии опроса
    /// </summary>
    public class PollSessionLogMessage : SystemLogRecord
    {
        /// <summary>
        /// Идентификатор сессии опроса, для которой записано событие
        /// </summary>
        public int PollSessionId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор ЭКУ к которому относится запись
        /// </summary>
        public int? EquipmentId
        {
            // Null when the record is not tied to equipment.
            get;
            set;
        }

        /// <summary>
        /// Относительное время Ticks
        /// </summary>
        public long? Ticks
        {
            // Nullable; a record may carry no relative time.
            get;
            set;
        }
    }
}
