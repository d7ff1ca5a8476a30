/*
 * Wraps the "Notifications" endpoints: unread counts, optionally narrowed by a start and end time,
 * marking one notification or a set of types as read or unread, and deleting by type. Each method
 * builds its route with ApiRouteBuilder, turns it into a string and passes it to one RestClient
 * call. Any failure therefore comes from that call. Only the delete method checks its arguments
 * before sending.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Models;

namespace Rallatro.Http
{
    public static class NotificationExtensions
    {
        private static ApiRouteBuilder GetBuilder() => ApiRouteBuilder.CreateDefault("Notifications");

        public static Task<UnreadNotificationCount> GetUnreadNotificationCount(this RestClient client)
        {
            // "Unread" and "Count" are added in that order, so the count endpoint sits below
            // Unread.
            var route = GetBuilder()
                .AddRoute("Unread")
                .AddRoute("Count");
            return client.GetAsync<UnreadNotificationCount>(route.ToString());
        }

        public static Task<UnreadNotificationCount> GetUnreadNotificationCount(this RestClient client, DateTime start, DateTime end)
        {
            // Same count route as the overload above, with start and then end appended as further
            // segments; their text form is decided by AddRoute.
            var route = GetBuilder()
                .AddRoute("Unread")
                .AddRoute("Count")
                .AddRoute(start)
                .AddRoute(end);
            return client.GetAsync<UnreadNotificationCount>(route.ToString());
        }

        public static Task MarkNotification(this RestClient client, int notificationId, bool read)
        {
            // The PUT sends a null body; the notification id and the read flag travel only as
            // query parameters.
            var route = GetBuilder()
                .AddRoute("Mark")
                .AddParameter("id", notificationId)
                .AddParameter("read", read);
            return client.PutAsync(route.ToString(), null);
        }

        public static Task MarkNotifications(this RestClient client, System.Collections.Generic.IEnumerable<NotificationType> types, bool read)
        {
            var route = GetBuilder()
                .AddRoute("Mark")
                .AddParameter("type", types)
                .AddParameter("read", read);
            return client.PutAsync(route.ToString(), null);
        }

        /// <summary>
        /// Удаление всех уведомлений на сервере по списку типов асинхронно.
        /// </summary>
        /// <param name="server">Ссылка на сервер.</param>
        /// <param name="types">Список удаляемых типов.</param>
        /// <returns>Задача, за выполнением которой следить для отслеживания статуса запроса.</returns>
        public static Task DeleteNotificationsByTypesAsync(this RestClient server, NotificationType[] types)
        {
            // Null and empty arrays are rejected before any request, so a delete always names at
            // least one type.
            if (types == null)
            {
                throw new ArgumentNullException(nameof(types));
            }
            if (types.Length == 0)
            {
                throw new ArgumentException("Необходимо указать хотя бы один тип уведомления.", nameof(types));
            }

            var apiRoute = GetBuilder()
                .AddParameter("type", types.Select(t => t.ToString()));

            // No segment is added after the base, so the DELETE targets the notifications route
            // narrowed only by the type parameters.
            return server.DeleteAsync(apiRoute.ToString());
        }
    }
}
