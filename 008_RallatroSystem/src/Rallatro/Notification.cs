using System;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;

namespace Rallatro
{
    /// <summary>
    /// Представляет уведомление пользователя в системе Rallatro.
    /// </summary>
    public class Notification : ServerUniqueObject
    {
        /// <summary>
        /// Most properties read straight from the model. IsRead is kept separately because it is
        /// the only value this class changes after construction.
        /// </summary>
        readonly Models.Notification model;

        /// <summary>Возвращает тип уведомления.</summary>
        public NotificationType Type => model.Type;

        /// <summary>Возвращает дату и время уведомления.</summary>
        public DateTime DateTime => model.DateTime;

        /// <summary>Возвращает сообщение уведомления</summary>
        public string Message => model.Message;

        /// <summary>Возвращает важность уведомления.</summary>
        public Importance Importance => model.Importance;

        /// <summary>
        /// Возвращает значение, показывающее, прочитано ли уведомление.
        /// </summary>
        public bool IsRead { get; private set; }

        /// <summary>
        /// Возвращает идентификатор объекта учета, к которому имеет отношение уведомление.
        /// </summary>
        public int? EquipmentId => model.EquipmentId;

        /// <summary>
        /// Возвращает идентификатор фиксации нарушения, к которому имеет отношение уведомление.
        /// </summary>
        public int? IncidentId => model.IncidentId;

        /// <summary>
        /// Возвращает идентификатор задания, к которому имеет отношение уведомление.
        /// </summary>
        public int? NodeJobId => model.NodeJobId;

        /// <summary>
        /// Возвращает гиперссылку, связанную с уведомлением.
        /// </summary>
        public string Url => model.Url;

        /// <summary>
        /// Возвращает идентификатор точки учёта, к которому привязано уведомление.
        /// </summary>
        public int? MeasurePointId => model.MeasurePointId;

        /// <summary>
        /// Возвращает идентификатор задачи, к которой привязано уведомление.
        /// </summary>
        public int? TaskId => model.TaskId;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Notification"/>.
        /// </summary>
        /// <param name="notification"><see cref="Models.Notification"/>, который содержит информацию об уведомлении.</param>
        /// <param name="isRead"><see cref="IsRead"/>.</param>
        /// <param name="server"><see cref="ServerObject.Server"/>.</param>
        internal Notification(Models.Notification notification, bool isRead, RallatroServer server)
            : base(notification.Id, server)
        {
            model = notification;
            IsRead = isRead;
        }

        /// <summary>
        /// Удаляет уведомление с сервера.
        /// </summary>
        /// <returns><see cref="Task"/>, представляющий выполняемую операцию.</returns>
        /// <exception cref="RallatroException">Уведомление не найдено.</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается удалить не свое уведомление.
        /// </exception>
        public Task DeleteAsync()
        {
            // Deleting does not touch this object; it keeps its last known values and IsRead after
            // the call.
            return new NotificationsClient(Client).DeleteByIdAsync(Id);
        }

        /// <summary>
        /// Отмечает уведомление прочитанным.
        /// </summary>
        /// <returns><see cref="Task"/>, представляющий выполняемую операцию.</returns>
        /// <exception cref="RallatroException">Уведомление не найдено.</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается изменить состояние не своего уведомления.
        /// </exception>
        public Task MarkAsReadAsync()
        {
            return MarkAsync(true);
        }

        /// <summary>
        /// Отмечает уведомление непрочитанным.
        /// </summary>
        /// <returns><see cref="Task"/>, представляющий выполняемую операцию.</returns>
        /// <exception cref="RallatroException">Уведомление не найдено.</exception>
        /// <exception cref="NoConnectionException">Отсутствует соединение с сервером.</exception>
        /// <exception cref="UnauthorizedAccessException">
        /// У текущего пользователя недостаточно прав доступа для выполнения операции.
        /// Или когда пользователь пытается изменить состояние не своего уведомления.
        /// </exception>
        public Task MarkAsUnreadAsync()
        {
            return MarkAsync(false);
        }

        /// <summary>
        /// IsRead changes only after the server call succeeds. If the call throws, the local value
        /// stays as it was and the exception reaches the caller.
        /// </summary>
        async Task MarkAsync(bool isRead)
        {
            // Because of ConfigureAwait(false), the assignment below may run on a thread-pool
            // thread and not in the caller's context.
            await Client.MarkNotification(Id, isRead).ConfigureAwait(false);
            IsRead = isRead;
        }

        /// <summary>
        /// Возвращает строку, которая представляет текущий объект.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }

        /// <summary>
        /// Отмечает уведомление с указанным идентификатором прочитанным или непрочитанным.
        /// </summary>
        /// <param name="id">Идентификатор уведомления.</param>
        /// <param name="isRead">Состояние уведомления.</param>
        /// <param name="server">Сервер, на котором выполняется операция.</param>
        internal static Task MarkByIdAsync(int id, bool isRead, RallatroServer server)
        {
            // There is no instance to update here, so any Notification objects already loaded keep
            // their old IsRead until they are reloaded.
            return server.RestClient.MarkNotification(id, isRead);
        }

        /// <summary>
        /// Отмечает уведомления указанных типов прочитанными или непрочитанными.
        /// </summary>
        /// <param name="types">Типы уведомлений.</param>
        /// <param name="isRead">Состояние уведомления.</param>
        /// <param name="server">Сервер, на котором выполняется операция.</param>
        internal static Task MarkByTypesAsync(NotificationType[] types, bool isRead, RallatroServer server)
        {
            if (types == null)
            {
                throw new ArgumentNullException(nameof(types));
            }

            // An empty array is rejected before any request is made, so the server never receives
            // a mark request without types.
            if (types.Length == 0)
            {
                throw new ArgumentException("Необходимо указать хотя бы один тип уведомления.", nameof(types));
            }

            return server.RestClient.MarkNotifications(types, isRead);
        }
    }
}
