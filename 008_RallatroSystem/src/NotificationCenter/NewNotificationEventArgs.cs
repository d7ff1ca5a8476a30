using System;

namespace Rallatro
{
    /// <summary>
    /// Предоставляет данные для события рассылки <see cref="NotificationCenter.NotificationCreated"/>.
    /// </summary>
    public class NewNotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Возвращает уведомление.
        /// </summary>
        public Notification Notification { get; private set; }

        /// <summary>
        /// Возвращает значение, показывающее, что нужно показать всплывающие уведомление.
        /// </summary>
        public bool ShowPopup { get; private set; }

        /// <summary>
        /// Инициализирует новый экземляр класса <see cref="NewNotificationEventArgs"/>.
        /// </summary>
        /// <param name="notification"><see cref="Notification"/>.</param>
        /// <param name="showPopup"><see cref="ShowPopup"/>.</param>
        internal NewNotificationEventArgs(Notification notification, bool showPopup)
        {
            // Both values are stored as given, and null is not rejected, so subscribers may need
            // to check Notification.
            this.Notification = notification;
            // This class only carries the flag; subscribers decide whether to act on it.
            ShowPopup = showPopup;
        }
    }
}
