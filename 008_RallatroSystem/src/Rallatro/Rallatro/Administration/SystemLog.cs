/*
 * Reads system log records for a date range and raises LogRecordAdded when the server reports a
 * new log record. The event's custom accessors share one server notification: the first subscriber
 * registers it, and removing the last subscriber unregisters it. Between the two, LogAddedCallback
 * wraps each incoming model in a SystemLogRecord and forwards it to every current subscriber.
 */
using Rallatro.Common;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Administration
{
    public sealed class SystemLog : ServerObject
    {
        /// <summary>
        /// Handle returned by the server registration, kept so the remove accessor can unregister
        /// it once the last handler leaves.
        /// </summary>
        private NotificationEntry _notification;
        
        private event EventHandler<SystemLogEventArgs> _logRecordAdded;
        /// <summary>
        /// The operation type and id are ignored. Only the record matters, and a null record raises
        /// nothing.
        /// </summary>
        private void LogAddedCallback(EntityOperationType op, int id, Models.SystemLogRecord record)
        {
            if (_logRecordAdded == null)
                return;

            if (record != null)
            {
                var rec = new Rallatro.Administration.SystemLogRecord(record);
                _logRecordAdded?.Invoke(this, new SystemLogEventArgs(rec));
            }
        }

        public event EventHandler<SystemLogEventArgs> LogRecordAdded
        {
            add
            {
                try
                {
                    // The server registration happens only for the first handler. If it throws,
                    // the exception is swallowed and the handler is still added, so that handler
                    // may never be called.
                    if (_logRecordAdded == null)
                        _notification = Server.AddEntityChanged<Models.SystemLogRecord>(EntityType.SystemLog, 
                            -1, LogAddedCallback);
                }
                catch
                {
                }
                _logRecordAdded += value;
            }
            remove
            {
                _logRecordAdded -= value;
                // Unregisters the notification only when the last handler has left. Failures there
                // are swallowed too, so removing a handler never throws.
                if (_logRecordAdded == null)
                {
                    try
                    {
                        Server.RemoveNotification(_notification);
                    }
                    catch
                    {

                    }
                }
            }
        }

        internal SystemLog(Rallatro.RallatroServer server) : base(server)
        {
        }

        public async Task<SystemLogRecord[]> GetListAsync(DateTime startDate, DateTime endDate)
        {
            // Both dates must pass the SQL date-time range check before their order is compared,
            // so an out-of-range start date is reported before an inverted range.
            if (!ArgumentsChecker.CheckSqlDateTime(startDate))
                ThrowHelper.ThrowInvalidDateTimeException(startDate, nameof(startDate));
            if (!ArgumentsChecker.CheckSqlDateTime(endDate))
                ThrowHelper.ThrowInvalidDateTimeException(endDate, nameof(endDate));
            // Equal start and end dates are allowed; only a start later than the end throws.
            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            var result =  await new SystemLogClient(Client).GetSystemLogAsync(startDate, endDate).ConfigureAwait(false);
            // Each returned model is wrapped in a public SystemLogRecord, keeping the server's
            // order.
            return result.Select(x => new SystemLogRecord(x)).ToArray();
        }

        public SystemLogRecord[] GetList(DateTime startDate, DateTime endDate)
        {
            // Blocking wrapper around GetListAsync with the same validation and exceptions.
            return GetListAsync(startDate, endDate).GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// Carries the wrapped record built in LogAddedCallback. The constructor is internal, so only
    /// this assembly creates instances.
    /// </summary>
    public class SystemLogEventArgs : EventArgs
    {
        public Administration.SystemLogRecord LogRecord { get; private set; }
        internal SystemLogEventArgs(SystemLogRecord logRecord)
        {
            LogRecord = logRecord;
        }
    }
}
