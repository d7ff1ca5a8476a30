using System;
using Rallatro.Common;

namespace Rallatro.Poll
{
    /// <summary>
    /// Аргументы события о добавлении / изменении сеанса опроса.
    /// </summary>
    public class PollSessionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Вид операции с объектом.
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// ID сеанса опроса.
        /// </summary>
        public int PollSessionId { get; private set; }

        /// <summary>
        /// Сеанс опроса.
        /// </summary>
        public PollSession PollSession { get; private set; }

        /// <summary>
        /// The ID is passed separately from the session object. The manager takes it from the
        /// notification, not from the deserialized session.
        /// </summary>
        internal PollSessionChangedEventArgs(EntityOperationType operation, int pollSessionId, PollSession pollSession)
        {
            Operation = operation;
            PollSessionId = pollSessionId;
            PollSession = pollSession;
        }
    }
}
