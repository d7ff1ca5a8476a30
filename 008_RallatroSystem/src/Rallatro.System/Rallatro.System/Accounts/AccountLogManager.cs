using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Common;

namespace Rallatro.Administration
{
    /// <summary>
    /// Реализует операции над журналом учетных записей.
    /// </summary>
    public class AccountLogManager : ServerObject
    {
        private System.EventHandler<AccountLogEventArgs> accountLogAdded;

        /// <summary>
        /// Событие добавления записи в журнал учетных записей.
        /// </summary>
        public event EventHandler<AccountLogEventArgs> AccountLogAdded
        {
            // The server notification is registered only when the first handler is added. If
            // registration throws, the error is swallowed and the handler is still attached.
            add
            {
                if (accountLogAdded == null)
                try
                {
                    _notification = Server.AddEntityChanged<AccountLog>(EntityType.AccountLog, -1, AccountLogAddedCallback);
                }
                catch
                { }
                accountLogAdded += value;
            }

            remove
            {
                // The notification is removed once the last handler is detached. Errors while
                // removing it are swallowed.
                accountLogAdded -= value;

                if (accountLogAdded == null)
                {
                    try
                    {
                        Server.RemoveNotification(_notification);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Holds the entry from the most recent registration; it is used only when unsubscribing.
        /// </summary>
        NotificationEntry _notification;

        void AccountLogAddedCallback(EntityOperationType operation, int logId, AccountLog log)
        {
            // Callbacks that arrive after every handler has been detached are ignored.
            if (accountLogAdded == null)
            {
                return;
            }

            // Non-positive ids are dropped silently. A positive id with a null log throws inside
            // the callback.
            if (logId <= 0)
            {
                return;
            }

            if (log == null)
            {
                throw new ArgumentNullException(nameof(log));
            }

            accountLogAdded(this, new AccountLogEventArgs(operation, log));
        }


        internal AccountLogManager(RallatroServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Возвращает список записей журнала учетных записей для набора учетных записей за заданный период.
        /// </summary>
        /// <param name="accountIds">Идентификаторы учетных записей, для которых запрашивается журнал.</param>
        /// <param name="startDate">Начальная дата периода</param>
        /// <param name="endDate">Конечная дата периода</param>
        /// <returns>Задача, представляющая операцию получения записей журнала учетных записей</returns>
        public async Task<AccountLog[]> GetAccountLogAsync(IEnumerable<int> accountIds, DateTime startDate, DateTime endDate)
        {
            var client = new AccountLogClient(Client);
            // ConfigureAwait(false) keeps the continuation off the caller's context. GetAccountLog
            // depends on this when it blocks on the result.
            var logs = await client.GetAccountLogAsync(startDate, endDate, accountIds).ConfigureAwait(false);

            return logs.ToArray();
        }

        /// <summary>
        /// Возвращает список записей журнала учетных записей для набора учетных записей за заданный период. 
        /// (Как правило, используется для синхронных вызовов; в противном случае - GetAccountLogAsync)
        /// </summary>
        /// <param name="accountIds">Идентификаторы учетных записей, для которых запрашивается журнал.</param>
        /// <param name="startDate">Начальная дата периода</param>
        /// <param name="endDate">Конечная дата периода</param>
        /// <returns>Записи журнала учетных записей</returns>
        public AccountLog[] GetAccountLog(IEnumerable<int> accountIds, DateTime startDate, DateTime endDate)
        {
            // Blocks the calling thread. GetAwaiter().GetResult() rethrows the original exception
            // instead of wrapping it in an AggregateException.
            return GetAccountLogAsync(accountIds, startDate, endDate).GetAwaiter().GetResult();
        }
    }
}
