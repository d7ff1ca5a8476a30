using System;
using Rallatro.Interop;

namespace Rallatro
{
    /// <summary>
    /// Предоставляет данные для события рассылки <see cref="NotificationCenter.NotificationDeleted"/>.
    /// </summary>
    public class DelNotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Возвращает идентификатор уведомления.
        /// </summary>
        public int NotificationId { get; private set; }

        /// <summary>
        /// Инициализирует новый экземляр класса <see cref="DelNotificationEventArgs"/>.
        /// </summary>
        /// <param name="id"><see cref="NotificationId"/>.</param>
        internal DelNotificationEventArgs(int id)
        {
            // The id is set only here; the private setter keeps one handler from changing it
            // before the next handler reads it.
            NotificationId = id;
        }
    }
}
