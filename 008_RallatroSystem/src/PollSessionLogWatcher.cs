using System;
using Rallatro.Administration;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;
using Rallatro.Utils;
using Responses = Rallatro.Interop;
using SystemLogRecord = Rallatro.Administration.SystemLogRecord;

namespace Rallatro.Poll
{
    /// <summary>
    /// Монитор событий журнала опроса.
    /// </summary>
    public class PollSessionLogWatcher : ServerObject, IDisposable
    {
        private bool _isDisposed;

        /// <summary>
        /// Событие "Добавлена запись в лог опроса".
        /// </summary>
        public event EventHandler<PollSessionLogEventArgs> LogRecordAdded;

        /// <summary>
        /// Создаёт новый экземпляр класса.
        /// </summary>
        /// <param name="server">Сервер учёта.</param>
        public PollSessionLogWatcher(RallatroServer server) : base(server)
        {
        }

        /// <summary>
        /// Подписывается на события журнала.
        /// </summary>
        /// <param name="pollSessionId">ID сеанса опроса. Задайте значение -1, чтобы подписаться на
        /// записи журнала для всех сеансов опроса, выполняемых в данный момент.</param>
        public void Subscribe(int pollSessionId = -1)
        {
            // The previous handler is removed first, so this object holds at most one
            // subscription. Calling again with another ID replaces the earlier one.
            Unsubscribe();
            Server.AddNotification(Responses.Operation.NOTIFY_POLL_LOG_MESSAGE, Responses.EntityType.PollSession, pollSessionId, PollLogMessageEventHandler);
        }

        /// <summary>
        /// Отписывается от событий журнала.
        /// </summary>
        public void Unsubscribe()
        {
            // Removal matches by delegate to this instance's handler. Subscriptions held by other
            // instances stay in place.
            Server.RemoveNotification(PollLogMessageEventHandler);
        }

        /// <summary>
        /// Освобождает ресурсы, занятые объектом.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing once the object is disposed.
            if (_isDisposed) return;
            Unsubscribe();
            _isDisposed = true;
        }

        private void PollLogMessageEventHandler(string notifyData)
        {
            // A notification already dispatched can still reach the handler after Dispose. It is
            // dropped here without deserializing.
            if (_isDisposed)
                return;
            PollSessionLogMessage pollSessionLogMessage = notifyData.Deserialize<PollSessionLogMessage>();
            SystemLogRecord logRecord = new SystemLogRecord(pollSessionLogMessage);
            LogRecordAdded?.Invoke(this, new PollSessionLogEventArgs(logRecord, pollSessionLogMessage.PollSessionId));
        }
    }
}
