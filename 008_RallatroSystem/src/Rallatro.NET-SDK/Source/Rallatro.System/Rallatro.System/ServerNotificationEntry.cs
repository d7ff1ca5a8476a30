using System;
using System.ComponentModel;

namespace Rallatro
{
    /// <summary>
    /// Представляет класс, который содержит информацию об обработчике события рассылки с сервера.
    /// </summary>
    public class NotificationEntry
    {
        /// <summary>
        /// When null, the callback runs synchronously on the thread that calls InvokeCallback.
        /// </summary>
        ISynchronizeInvoke synchronizeInvoke;

        /// <summary>
        /// Возвращает идентификатор операции рассылки.
        /// </summary>
        public int OperationId { get; private set; }

        /// <summary>
        /// Возвращает тип сущности, для которой получено событие.
        /// </summary>
        public int EntityTypeId { get; private set; }

        /// <summary>
        /// Возвращает идентификатор сущности, для которой получено событие.
        /// </summary>
        public int EntityId { get; private set; }

        /// <summary>
        /// Возвращает обработчик события.
        /// </summary>
        public NotificationHandler Callback { get; private set; }

        /// <summary>
        /// Возвращает значение, показывающее, что на сервер нужно отправить запрос для экземпляра, такого же как текущий.
        /// </summary>
        public bool SendRequest { get; private set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NotificationEntry" />.
        /// </summary>
        /// <param name="sendRequest">Значение, показывающее, что на сервер нужно отправить запрос для экземпляра, такого же как текущий.</param>
        /// <param name="operationId">Идентификатор операции, для которой используется обработчик.</param>
        /// <param name="entityTypeId">Тип сущности, для которой получено событие.</param>
        /// <param name="entityId">Идентификатор сущности, для которой получено событие .</param>
        /// <param name="callback">Обработчик события.</param>
        /// <param name="synchronizeInvoke">Объект <see cref="ISynchronizeInvoke"/>, который позволяет производить синхронные вызовы System.Delegate.</param>
        internal NotificationEntry(bool sendRequest, int operationId, int entityTypeId, int entityId, NotificationHandler callback, ISynchronizeInvoke synchronizeInvoke)
        {
            // Only the callback is validated, so InvokeCallback can call it without a null test;
            // the ids and the synchronizing object are accepted as given.
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }
            OperationId = operationId;
            EntityTypeId = entityTypeId;
            EntityId = entityId;
            Callback = callback;

            this.synchronizeInvoke = synchronizeInvoke;
            SendRequest = sendRequest;
        }

        /// <summary>
        /// Вызывает метод Callback на указанном объекте, который поддерживает интерфейс IInvokable.
        /// </summary>
        /// <param name="notifyData">JSON-строка, содержащая передаваемые данные из серверного слоя Rallatro.</param>
        internal void InvokeCallback(string notifyData)
        {
            // Null data is rejected before dispatch, so the error is raised here on the caller's
            // thread and not later inside the queued callback.
            if (notifyData == null)
            {
                throw new ArgumentNullException(nameof(notifyData));
            }
            // With a synchronizing object, the callback is queued through BeginInvoke and this
            // method returns without waiting, so exceptions from the callback do not propagate to
            // this caller. Without one, the callback runs inline and its exceptions pass straight
            // through.
            if (synchronizeInvoke != null)
            {
                synchronizeInvoke.BeginInvoke(Callback, new object[] { notifyData });
            }
            else
            {
                Callback(notifyData);
            }
        }
    }
}
