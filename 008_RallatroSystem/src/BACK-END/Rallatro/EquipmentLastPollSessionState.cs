using Rallatro.Poll;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Информация о последней сессии оборудования.
    /// </summary>
    public class EquipmentLastPollSessionState
    {
        /// <summary>
        /// Дата и время окончания сессии.
        /// </summary>
        public DateTime EndDate { get; internal set; }

        /// <summary>
        /// Код ошибки последнего опроса.
        /// </summary>
        public PollError Result { get; internal set; }

        /// <summary>
        /// Количество ошибок сессии.
        /// </summary>
        public int SessionErrorCount { get; internal set; }
    }
}
