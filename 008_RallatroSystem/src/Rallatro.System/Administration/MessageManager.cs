/*
 * Exposes the server's message log and message control commands, and relays server-side changes to
 * message storage as a .NET event. The first handler attached to MessageChanged registers a server
 * notification that feeds MessageChangedCallback, and removing the last handler unregisters it, so
 * the notification lives only while someone listens. Each log or control call builds a new
 * MessagesClient over the shared Client, and blocking wrappers sit over the async versions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Administration
{
    /// <summary>
    /// Описывает сведения о событии MessageChanged.
    /// </summary>
    public class MessageChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Тип операции над сообщением.
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Идентификатор сообщения.
        /// </summary>
        public int MessageId { get; private set; }

        public MessageEntry Message { get; private set; }

        internal MessageChangedEventArgs(EntityOperationType operation, int messageId, MessageEntry messageEntry)
        {
            this.Operation = operation;
            this.Message = messageEntry;
            this.MessageId = messageId;
        }
    }



    public class MessageManager : ServerObject
    {
        #region MessageChanged
        private EventHandler<MessageChangedEventArgs> messageChanged;
        public event EventHandler<MessageChangedEventArgs> MessageChanged
        {
            add
            {
                // Registration happens only for the first subscriber. Any failure is swallowed, so
                // the handler is still attached but no server notifications arrive.
                if (messageChanged == null)
                try
                {
                    _notification = Server.AddEntityChanged<MessageEntry>(EntityType.MessagesStorage, -1,
                        MessageChangedCallback);
                }
                catch { }

                messageChanged += value;
            }
            remove
            {
                messageChanged -= value;
                // Once the last handler is gone, the stored notification is removed; errors here
                // are ignored too.
                if (messageChanged == null)
                {
                    try
                    {
                        Server.RemoveNotification(_notification);
                    }
                    catch { }
                }
            }
        }

        private void MessageChangedCallback(EntityOperationType operation, int messageId, MessageEntry message)
        {
            if (messageChanged == null)
                return;

            // Notifications whose identifier is zero or negative are dropped without raising the
            // event.
            if (messageId <= 0)
                return;

            MessageChangedEventArgs e = new MessageChangedEventArgs(operation, messageId, message);
            messageChanged(this, e);
        }

        private NotificationEntry _notification;
        #endregion //MessageChanged

        internal MessageManager(RallatroServer server) : base(server)
        {
        }

        public async Task<MessageEntry[]> GetMessageLogAsync(DateTime startDate, DateTime endDate ) 
        {
            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context, and the response is copied into an array.
            var rsp = await new MessagesClient(Client).GetMessageLogAsync(startDate, endDate).ConfigureAwait(false);
            return rsp.ToArray();
        }

        public MessageEntry[] GetMessageLog(DateTime startDate, DateTime endDate)
        {
            // Blocks until the async call ends; GetAwaiter().GetResult() rethrows the original
            // exception instead of an AggregateException.
            return GetMessageLogAsync(startDate, endDate).GetAwaiter().GetResult();
        }
        public Task ControlMessageAsync(int messageId, MessageControlCommand command)
        {
            return new MessagesClient(Client).ControlMessageAsync(messageId, command);
        }

        public void ControlMessage(int messageId, MessageControlCommand command)
        {
            ControlMessageAsync(messageId, command).GetAwaiter().GetResult();
        }
    }
}
