using System;

namespace Rallatro.Interop
{
    /// <summary>
    /// Запасной опрос (расписание).
    /// </summary>
    public class BackupPollSettings
    {
        /// <summary>
        /// Включено ли.
        /// </summary>
		public Boolean Enabled { get; set; }
        /// <summary>
        /// Идентификатор соединения.
        /// </summary>
		public Int32 ConnectionId { get; set; }
        /// <summary>
        /// Начальное время опроса.
        /// </summary>
		public Int16 StartTime { get; set; }
        /// <summary>
        /// Если очередь попыток автоматического опроса исчерпана, попытаться опросить измерительную точку в запасное окно.
        /// </summary>
        public Boolean RunOnAutoPollAttemptsEnded { get; set; }
    }
}
