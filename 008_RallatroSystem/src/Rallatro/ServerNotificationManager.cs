/*
 * Keeps the client-side list of notification subscriptions for a server and mirrors it to the
 * SignalR hub. An entry pairs a key (operation, entity type and entity id) with a callback.
 * Subscribe is sent only for the first entry of a key, and Unsubscribe only when the last entry of
 * a key is removed, so several handlers share one server subscription. Incoming notifications are
 * matched under a lock, and the callbacks run after the lock is released. RestoreSubscriptions
 * resends one Subscribe per distinct key, while Clear empties the list without contacting the
 * server.
 */
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Serialization.Extensions;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Rallatro
{
    internal class ServerNotificationManager : ServerObject
    {
        /// <summary>
        /// Guards notifyList; every read and write of the list takes this lock.
        /// </summary>
        private readonly object notifyListSync = new object();

        // Список уведомлений
        private readonly List<NotificationEntry> notifyList =
            new List<NotificationEntry>(50);

        /// <summary>
        /// Инициализирует новый экземпляр класса RALLATRO.ServerNotificationManager для указанного сервера.
        /// </summary>
        /// <param name="server">Сервер, которому принадлежит экземпляр RALLATRO.ServerNotificationManager.</param>
        public ServerNotificationManager(RallatroServer server)
            : base(server)
        { }

        /// <summary>
        /// Wraps a typed handler. The payload's Entity JSON is deserialized to TEntity, or left at
        /// its default when absent, and the handler then receives the operation and the entity id.
        /// </summary>
        public NotificationEntry AddEntityChanged<TEntity>(EntityType entityType, int entityId,
            Action<EntityOperationType, int, TEntity> handler)
        {
            return Add<EntityChangedNotifyParameters>(Operation.ENTITY_CHANGED, entityType, entityId,
                (EntityChangedNotifyParameters parameters) =>
                {
                    TEntity entity = default(TEntity);
                    if (parameters.Entity != null)
                    {
                        entity = parameters.Entity.Deserialize<TEntity>();
                    }

                    handler(parameters.Operation, parameters.EntityId, entity);
                });
        }

        public NotificationEntry Add<TData>(Operation operation, EntityType entityType, int entityId, Action<TData> handler)
        {
            // Each call creates a new delegate. Registering the same handler twice therefore gives
            // two entries, and Remove(callback) cannot find them by the original handler.
            return Add((int)operation, (int)entityType, entityId,
                (string jsonData) =>
                {
                    TData data = jsonData.Deserialize<TData>();
                    handler(data);
                });
        }

        public NotificationEntry Add(int operationId, int entityTypeId, int entityId, NotificationHandler callback)
        {
            if (callback == null) { throw new ArgumentNullException("callback"); }
            NotificationEntry newEntry = null;

            // Starts true and becomes false once any entry with the same key exists, because that
            // subscription has already been requested.
            bool needSendRequest = true;

            lock (notifyListSync)
            {
                NotificationEntry original = notifyList.FirstOrDefault(e =>
                        (e.OperationId == operationId) &&
                        (e.EntityTypeId == entityTypeId) &&
                        (e.EntityId == entityId));

                if (original != null)
                {
                    needSendRequest = false;
                }

                // The second search also matches the callback. An identical registration returns
                // the existing entry instead of adding a duplicate.
                original = notifyList.FirstOrDefault(e =>
                    (e.OperationId == operationId) &&
                    (e.EntityTypeId == entityTypeId) &&
                    (e.EntityId == entityId) &&
                    (e.Callback == callback));

                if (original == null)
                {
                    newEntry = new NotificationEntry(needSendRequest,
                        operationId, entityTypeId, entityId, callback, Server.SynchronizeInvoke);

                    notifyList.Add(newEntry);
                }
                else
                {
                    newEntry = original;
                }
            }

            // Runs outside the lock and is not awaited; SendAddNotificationRequest swallows its
            // failures. When the server is disconnected, nothing is sent here, and the entry stays
            // listed for RestoreSubscriptions.
            if (needSendRequest && Server.IsConnected)
            {
                _ = SendAddNotificationRequest(newEntry);
            }

            return newEntry;
        }

        public async Task Remove(NotificationEntry entry)
        {
            // Matching entries are counted before the removal, so a count of 1 means the removed
            // entry was the last for its key. For example, two handlers on the same entity give a
            // count of 2, and removing the first one sends no Unsubscribe.
            int entryCount = 0;

            bool removed;
            lock (notifyListSync)
            {
                foreach (var e in notifyList)
                {
                    if ((e.OperationId == entry.OperationId) &&
                        (e.EntityTypeId == entry.EntityTypeId) &&
                        (e.EntityId == entry.EntityId))
                    {
                        entryCount++;
                    }
                }

                removed = notifyList.Remove(entry);
            }

            // Nothing is sent if the entry was not in the list.
            if (removed && entryCount == 1 && Server.IsConnected)
            {
                await SendRemoveNotificationRequest(entry.OperationId, entry.EntityTypeId, entry.EntityId);
            }
        }

        public async Task Remove(NotificationHandler callback)
        {
            List<NotificationEntry> entriesToRemove;
            lock (notifyListSync)
            {
                // Entries are matched by delegate equality and then removed one by one through
                // Remove(entry), so the per-key Unsubscribe rule still applies.
                entriesToRemove = notifyList.Where(x => x.Callback == callback).ToList();
            }

            var removeTasks = new List<Task>();
            foreach (var entry in entriesToRemove)
            {
                var task = Remove(entry);
                removeTasks.Add(task);
            }

            await Task.WhenAll(removeTasks.ToArray());
        }

        /// <summary>
        /// Only the local list is emptied; subscriptions on the server are left as they are.
        /// </summary>
        internal void Clear()
        {
            lock (notifyListSync)
            {
                notifyList.Clear();
            }
        }

        private async Task SendAddNotificationRequest(NotificationEntry entry)
        {
            try
            {
                // Errors are swallowed, so a failed Subscribe leaves the local entry in place with
                // nothing reported.
                await Server.ServerHub.InvokeAsync<SubscribeEventResponseParameters>(
                    "Subscribe", (Operation)entry.OperationId, (EntityType)entry.EntityTypeId, entry.EntityId);
            }
            catch { }
        }

        private async Task SendRemoveNotificationRequest(int operationId, int entityTypeId, int entityId)
        {
            try
            {
                await Server.ServerHub.InvokeAsync<SubscribeEventResponseParameters>(
                    "Unsubscribe", (Operation)operationId, (EntityType)entityTypeId, entityId);
            }
            catch { }
        }

        internal void OnNotificationReceived(Operation operation, EntityType entityType, int entityId, string notifyData)
        {
            var callbackList = new List<NotificationEntry>(5);
            lock (notifyListSync)
            {
                foreach (var entry in notifyList)
                {
                    if (entry.OperationId == (int)operation && entry.EntityTypeId == (int)entityType)
                    {
                        // An entry with EntityId -1 matches every entity id for its operation and
                        // entity type; any other entry needs an exact id match.
                        if (entry.EntityId == -1 || entry.EntityId == entityId)
                        {
                            callbackList.Add(entry);
                        }
                    }
                }
            }

            // Callbacks run from a snapshot taken outside the lock. A handler can therefore add or
            // remove subscriptions without blocking on the lock or changing this loop.
            foreach (var entry in callbackList)
            {
                entry.InvokeCallback(notifyData);
            }
        }

        /// <summary>
        /// Produces debug text with the count and, for each entry, its operation, entity type, id,
        /// and the callback's target and method.
        /// </summary>
        public string DumpNotificationList()
        {
            var builder = new StringBuilder();

            builder.AppendLine("============== NotificationList ==============");
            lock (notifyListSync)
            {
                builder.AppendLine("Count = " + notifyList.Count);
                int idx = 0;
                foreach (var entry in notifyList)
                {
                    builder.AppendLine($"#{idx++}: " +
                        $"{(Operation)entry.OperationId} | {(EntityType)entry.EntityTypeId} | {entry.EntityId} | " +
                        $"{entry.Callback.Target} :: {entry.Callback.Method}");
                }
            }
            builder.AppendLine("==================================================");

            return builder.ToString();
        }

        public async Task RestoreSubscriptions()
        {
            List<Task> restoredRequests = new List<Task>();
            lock (notifyListSync)
            {
                // Grouping by key sends one Subscribe per distinct subscription, using whichever
                // entry comes first in the list.
                foreach (var entry in notifyList
                    .GroupBy(x => new { x.OperationId, x.EntityTypeId, x.EntityId })
                    .Select(g => g.First()))
                {
                    var task = SendAddNotificationRequest(entry);

                    restoredRequests.Add(task);
                }
            }

            await Task.WhenAll(restoredRequests);
        }
    }
}
