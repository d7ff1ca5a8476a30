using Rallatro.Administration;

namespace Rallatro.Poll
{
    /// <summary>
    /// Аргументы события добавления записи в журнал событий сеанса опроса.
    /// </summary>
    public class PollSessionLogEventArgs : SystemLogEventArgs
    {
        /// <summary>
        /// ID сеанса опроса.
        /// </summary>
        public int PollSessionId { get; private set; }

        /// <summary>
        /// The session ID comes from the log message itself, so subscribers to all sessions can
        /// tell records apart.
        /// </summary>
        internal PollSessionLogEventArgs(SystemLogRecord record, int pollSessionId)
            : base(record)
        {
            PollSessionId = pollSessionId;
        }
    }
}
