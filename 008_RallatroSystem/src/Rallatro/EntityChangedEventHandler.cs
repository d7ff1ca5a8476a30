using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Serialization.Extensions;

namespace Rallatro
{
    /// <summary>
    /// Связывает событие менеджера SDK с рассылкой сервера об изменении сущностей одного типа.
    /// </summary>
    /// <remarks>
    /// Подписка на рассылку оформляется на сервере при добавлении первого обработчика события
    /// и снимается при удалении последнего.
    /// </remarks>
    /// <typeparam name="TEventArgs">Тип данных события.</typeparam>
    public class EntityChangedEventHandler<TEventArgs> where TEventArgs : EventArgs
    {
        /// <summary>
        /// Guards _handlers only. Server subscribe and unsubscribe calls are made after the lock is
        /// released.
        /// </summary>
        private readonly object _sync = new object();
        private readonly RallatroServer _server;
        private readonly EntityType _entityType;
        private readonly object _sender;
        /// <summary>
        /// Not readonly, because the public constructors chain to the private one with null and
        /// assign the real handler afterwards.
        /// </summary>
        private Func<EntityChangedNotifyParameters, Task> _notifyHandler;
        private EventHandler<TEventArgs> _handlers;

        private EntityChangedEventHandler(RallatroServer server, EntityType entityType, object sender,
            Func<EntityChangedNotifyParameters, Task> notifyHandler)
        {
            _server = server ?? throw new ArgumentNullException(nameof(server));
            _entityType = entityType;
            _sender = sender;
            _notifyHandler = notifyHandler;
        }

        /// <summary>
        /// Создает обработчик, который строит данные события из рассылки сервера.
        /// </summary>
        /// <param name="server">Сервер.</param>
        /// <param name="entityType">Тип сущности.</param>
        /// <param name="callback">Метод, создающий данные события из рассылки (null - событие не вызывается).</param>
        /// <param name="sender">Источник события.</param>
        public EntityChangedEventHandler(RallatroServer server, EntityType entityType,
            Func<EntityChangedNotifyParameters, TEventArgs> callback, object sender)
            : this(server, entityType, sender, (Func<EntityChangedNotifyParameters, Task>)null)
        {
            if (callback == null) { throw new ArgumentNullException(nameof(callback)); }
            // The synchronous callback is wrapped so that OnNotification always awaits a Task,
            // whichever constructor was used.
            _notifyHandler = p =>
            {
                Raise(callback(p));
                return Task.CompletedTask;
            };
        }

        /// <summary>
        /// Создает обработчик, который асинхронно строит данные события из рассылки сервера.
        /// </summary>
        /// <param name="server">Сервер.</param>
        /// <param name="entityType">Тип сущности.</param>
        /// <param name="sender">Источник события.</param>
        /// <param name="callback">Метод, создающий данные события из рассылки (null - событие не вызывается).</param>
        public EntityChangedEventHandler(RallatroServer server, EntityType entityType, object sender,
            Func<EntityChangedNotifyParameters, Task<TEventArgs>> callback)
            : this(server, entityType, sender, (Func<EntityChangedNotifyParameters, Task>)null)
        {
            if (callback == null) { throw new ArgumentNullException(nameof(callback)); }
            // Because of ConfigureAwait(false), Raise may run on a thread-pool thread, and so
            // event handlers can run on any thread.
            _notifyHandler = async p => Raise(await callback(p).ConfigureAwait(false));
        }

        /// <summary>
        /// Создает обработчик, который сам вызывает событие методом <see cref="Raise(TEventArgs)"/>.
        /// </summary>
        /// <param name="server">Сервер.</param>
        /// <param name="entityType">Тип сущности.</param>
        /// <param name="sender">Источник события.</param>
        /// <param name="handler">Метод, обрабатывающий рассылку.</param>
        public static EntityChangedEventHandler<TEventArgs> CreateWithHandler(RallatroServer server, EntityType entityType,
            object sender, Func<EntityChangedNotifyParameters, Task> handler)
        {
            if (handler == null) { throw new ArgumentNullException(nameof(handler)); }
            return new EntityChangedEventHandler<TEventArgs>(server, entityType, sender, handler);
        }

        /// <summary>
        /// Добавляет обработчик события; первый обработчик оформляет подписку на сервере.
        /// </summary>
        /// <param name="handler">Обработчик события.</param>
        public void AddEventHandler(EventHandler<TEventArgs> handler)
        {
            bool subscribe;
            lock (_sync)
            {
                // A subscription is needed only when the list goes from empty to non-empty. The
                // decision is taken under the lock so that two concurrent first adds do not both
                // see an empty list.
                subscribe = _handlers == null;
                _handlers += handler;
            }
            if (subscribe)
            {
                // This runs outside the lock so that the server call is never made while _sync is
                // held.
                _server.AddNotification(Operation.ENTITY_CHANGED, _entityType, -1, OnNotification);
            }
        }

        /// <summary>
        /// Удаляет обработчик события; после удаления последнего подписка на сервере снимается.
        /// </summary>
        /// <param name="handler">Обработчик события.</param>
        public void RemoveEventHandler(EventHandler<TEventArgs> handler)
        {
            bool unsubscribe;
            lock (_sync)
            {
                var had = _handlers != null;
                _handlers -= handler;
                // Unsubscribe only on the change from non-empty to empty. Removing a handler that
                // was never added, or removing from an empty list, does not call the server.
                unsubscribe = had && _handlers == null;
            }
            if (unsubscribe)
            {
                // Delegates built from the same instance method on the same object compare equal,
                // so this removes the callback registered in AddEventHandler.
                _server.RemoveNotification(OnNotification);
            }
        }

        /// <summary>
        /// Вызывает событие с указанными данными.
        /// </summary>
        /// <param name="args">Данные события (null - событие не вызывается).</param>
        public void Raise(TEventArgs args)
        {
            if (args == null)
            {
                return;
            }
            EventHandler<TEventArgs> handlers;
            lock (_sync)
            {
                // Takes a snapshot under the lock and invokes it outside. A handler can then add
                // or remove handlers without deadlock, and a handler removed at the same moment
                // may still receive this one call.
                handlers = _handlers;
            }
            // Handlers run in the order they were added. An exception from one of them stops the
            // remaining ones and reaches the caller of Raise.
            handlers?.Invoke(_sender, args);
        }

        /// <summary>
        /// This is async void because it is passed as the notification callback. Any exception must
        /// be caught here, because nothing awaits this method to observe it.
        /// </summary>
        private async void OnNotification(string jsonData)
        {
            try
            {
                var parameters = jsonData.Deserialize<EntityChangedNotifyParameters>();
                // A notification that deserializes to null is dropped without raising the event.
                if (parameters == null)
                {
                    return;
                }
                await _notifyHandler(parameters).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Ошибка обработки рассылки не должна завершать процесс.
            }
        }
    }
}
