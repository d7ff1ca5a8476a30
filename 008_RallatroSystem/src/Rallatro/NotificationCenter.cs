using System;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;

namespace Rallatro
{
    /// <summary>
    /// Представляет центр уведомлений пользователя в системе Rallatro.
    /// </summary>
    public class NotificationCenter : ServerObject
    {
        /// <summary>
        /// Событие, которое вызывается при создании нового уведомления.
        /// </summary>
        public event EventHandler<NewNotificationEventArgs> NotificationCreated;

        /// <summary>
        /// Событие, которое вызывается при удалении нового уведомления.
        /// </summary>
        public event EventHandler<DelNotificationEventArgs> NotificationDeleted;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NotificationCenter"/>.
        /// </summary>
        /// <param name="server"></param>
        internal NotificationCenter(RallatroServer server) : base(server) { }

        /// <summary>
        /// Подписывает текущее приложение для события рассылки новых уведомлений.
        /// </summary>
        public void SubscribeEvents()
        {
            // Both handlers are passed as method groups of this instance. UnsubscribeEvents
            // removes them by the same methods, which works because delegates to the same method
            // and target compare equal. Any handler added here has to be removed there as well.
            Server.AddNotification(Operation.NOTIFICATION_CENTER_NEW_ITEM, EntityType.Empty, -1, NotificationCenterNewItemNotify);
            Server.AddNotification(Operation.NOTIFICATION_CENTER_DEL_ITEM, EntityType.Empty, -1, NotificationCenterDelItemNotify);
        }

        /// <summary>
        /// Отписывает текущее приложение от событиния рассылки новых уведомлений.
        /// </summary>
        public void UnsubscribeEvents()
        {
            // Removal is keyed by the handler alone, not by the operations passed in
            // SubscribeEvents.
            Server.RemoveNotification(NotificationCenterNewItemNotify);
            Server.RemoveNotification(NotificationCenterDelItemNotify);
        }

        void NotificationCenterNewItemNotify(string jsonData)
        {
            var data = jsonData.Deserialize<NewNotificationParameters>();
            // Notifications pushed by the server are always wrapped as unread. The read state that
            // the list methods get from AccountNotification is not available here.
            var notification = NotificationObjectToNotification(data.Notification, false);

            // With no subscribers, the wrapper is still built and then dropped. ShowPopup is
            // passed through as received.
            NotificationCreated?.Invoke(this, new NewNotificationEventArgs(notification, data.ShowPopup));
        }

        void NotificationCenterDelItemNotify(string jsonData)
        {
            // A deletion push carries only the id, read through the BaseDeleteRequestParameters
            // shape, so subscribers get no Notification object.
            var data = jsonData.Deserialize<BaseDeleteRequestParameters>();

            NotificationDeleted?.Invoke(this, new DelNotificationEventArgs(data.Id));
        }

        /// <summary>
        /// Возвращает список уведомлений текущего пользователя.
        /// </summary>
        /// <returns>Список уведомлений.</returns>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">У текущего пользователя нет прав на доступ к уведомления.</exception>
        public async Task<Notification[]> GetListAsync()
        {
            var response = await new NotificationsClient(Client).GetNotificationsAsync().ConfigureAwait(false);
            return NotificationObjectArrayToNotificationArray(response.Notifications);
        }

        /// <summary>
        /// Возвращает список уведомлений текущего пользователя за указанный период.
        /// </summary>
        /// <param name="startDate">Начало периода уведомления</param>
        /// <param name="endDate">Конец периода уведомления</param>
        /// <exception cref="RallatroException">Параметр startDate больше или равен endDate</exception>
        /// <returns>Список уведомлений.</returns>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">У текущего пользователя нет прав на доступ к уведомления.</exception>
        public async Task<Notification[]> GetListAsync(DateTime startDate, DateTime endDate)
        {
            // A startDate equal to endDate is rejected, not only a reversed period. Unlike in
            // GetUnreadCount, default dates get no special meaning here and are checked like any
            // other.
            if (startDate >= endDate)
            {
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);
            }

            // ConfigureAwait(false) lets the conversion below continue off the caller's
            // synchronization context, so that code must not touch anything bound to a UI thread.
            var response = await new NotificationsClient(Client)
                                    .GetNotificationsForPeriodAsync(startDate, endDate)
                                    .ConfigureAwait(false);

            return NotificationObjectArrayToNotificationArray(response.Notifications);
        }

        /// <summary>
        /// This keeps the order and length of the server array and takes each read flag from its
        /// AccountNotification entry. An empty array gives an empty result, while a null one throws
        /// NullReferenceException.
        /// </summary>
        Notification[] NotificationObjectArrayToNotificationArray(AccountNotification[] notifications)
        {
            var notificationsArray = new Notification[notifications.Length];

            for (int i = 0; i < notificationsArray.Length; i++)
            {
                notificationsArray[i] = NotificationObjectToNotification(notifications[i].Notification, notifications[i].IsRead);
            }

            return notificationsArray;
        }

        /// <summary>
        /// Возвращает уведомление <see cref="Notification"/> из объекта <see cref="Models.Notification"/>.
        /// </summary>
        /// <param name="notification">Исходный объект.</param>
        /// <param name="isRead">Состояние уведомления.</param>
        public Notification NotificationObjectToNotification(Models.Notification notification, bool isRead)
        {
            // A new wrapper is created on every call with no caching, so two calls for the same
            // notification yield distinct objects.
            return new Notification(notification, isRead, Server);
        }

        /// <summary>
        /// Отмечает уведомление с определенным идентификатором прочитанным на сервере.
        /// </summary>
        /// <param name="id">Идентификатор уведомления.</param>
        /// <returns><see cref="Task"/>, представляющий выполняемую операцию.</returns>
        /// <exception cref="RallatroException">Уведомление не найдено.</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается изменить состояние не своего уведомления.
        /// </exception>
        public Task MarkNotificationAsReadByIdAsync(int id)
        {
            return Notification.MarkByIdAsync(id, true, Server);
        }

        /// <summary>
        /// Отмечает уведомление с определенным идентификатором непрочитанным на сервере.
        /// </summary>
        /// <param name="id">Идентификатор уведомления.</param>
        /// <returns><see cref="Task"/>, представляющий выполняемую операцию.</returns>
        /// <exception cref="RallatroException">Уведомление не найдено.</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается изменить состояние не своего уведомления.
        /// </exception>
        public Task MarkNotificationAsUnreadByIdAsync(int id)
        {
            return Notification.MarkByIdAsync(id, false, Server);
        }

        /// <summary>
        /// Удаляет уведомление с определенным идентификатором с сервера.
        /// </summary>
        /// <param name="id">Идентификатор уведомления.</param>
        /// <returns><see cref="Task"/>, представляющий выполняемую операцию.</returns>
        /// <exception cref="RallatroException">Уведомление не найдено.</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается удалить не свое уведомление.
        /// </exception>
        public Task DeleteNotificationByIdAsync(int id)
        {
            return new NotificationsClient(Client).DeleteByIdAsync(id);
        }

        /// <summary>
        /// Удаляет уведомления с сервера по переданным типам.
        /// </summary>
        /// <param name="types">Типы уведомления для удаления.</param>
        /// <returns><see cref="Task"/>, представляющий выполняемую операцию.</returns>
        /// <exception cref="RallatroException">Уведомление не найдено</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается удалить не свое уведомление.
        /// </exception>
        public Task DeleteNotificationsAsync(NotificationType[] types)
        {
            return Client.DeleteNotificationsByTypesAsync(types);
        }

        /// <summary>
        /// Отмечает уведомления с сервера по переданным типам.
        /// </summary>
        /// <param name="types">Типы уведомления для отметки.</param>
        /// <param name="isRead">Состояние уведомления (true - прочитано, false - не прочитано).</param>
        /// <exception cref="RallatroException">Уведомление не найдено</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается изменить состояние не своего уведомления.
        /// </exception>
        public Task MarkNotificationsAsync(NotificationType[] types, bool isRead)
        {
            return Notification.MarkByTypesAsync(types, isRead, Server);
        }

        /// <summary>
        /// Возвращает количество непрочитанных уведомлений.
        /// </summary>
        /// <returns><see cref="UnreadNotificationCount"/> с данными об непрочитанных уведомлениях.</returns>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">У текущего пользователя нет прав на доступ к уведомлениям.</exception>
        public Task<UnreadNotificationCount> GetUnreadCount()
        {
            // DateTime.MinValue equals default(DateTime), so this always takes the branch that
            // requests the count without a period.
            return GetUnreadCount(DateTime.MinValue, DateTime.MinValue);
        }

        /// <summary>
        /// Возвращает количество непрочитанных уведомлений за период.
        /// </summary>
        /// <param name="startDate">Начало периода уведомления</param>
        /// <param name="endDate">Конец периода уведомления.</param>
        /// <returns><see cref="UnreadNotificationCount"/> с данными об непрочитанных уведомлениях.</returns>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">У текущего пользователя нет прав на доступ к уведомлениям.</exception>
        public Task<UnreadNotificationCount> GetUnreadCount(DateTime startDate, DateTime endDate)
        {
            // A period is used only when both bounds are set. If either one is default(DateTime),
            // the bounds are ignored without validation and the total unread count is requested.
            // For example, a set start with a default end returns the count for all notifications,
            // not the count from that start onward.
            if (startDate != default(DateTime) && endDate != default(DateTime))
            {
                // Equal bounds are rejected as well, so a period of zero length never reaches the
                // server.
                if (startDate >= endDate)
                {
                    ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);
                }

                return Client.GetUnreadNotificationCount(startDate, endDate);
            }

            return Client.GetUnreadNotificationCount();
        }
    }
}
