/*
 * Backup poll settings: a connection, a start time and whether to run after auto-poll attempts run
 * out.
 */
using Rallatro.Poll;

namespace Rallatro.Core.MeasurePoints
{
    public class BackupPollSettings
    {
        private int _connectionId;

        public int ConnectionId
        {
            // A set Connection takes precedence; the stored id is used only when Connection is
            // null.
            get => this.Connection?.Id ?? this._connectionId;
            set
            {
                this._connectionId = value;
            }
        }

        public PollConnection Connection { get; set; }

        public short StartTime { get; set; }

        public bool RunOnAutoPollAttemptsEnded { get; set; }

    }
}
