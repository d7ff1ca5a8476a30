namespace Rallatro.Models
{
    /// <summary>
    /// Оповещения на учетные записи
    /// </summary>
    public class AccountNotification
    {
        /// <summary>
        /// Идентификатор оповещения
        /// </summary>
        public int NotificationId
        {
            // Pairs with AccountId: each instance links one notification to one account and holds
            // that account's read flag.
            get;
            set;
        }

        /// <summary>
        /// Оповещение
        /// </summary>
        public Notification Notification
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор учетной записи
        /// </summary>
        public int AccountId
        {
            get;
            set;
        }

        /// <summary>
        /// Прочитано
        /// </summary>
        public bool IsRead
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Информация о непрочитанных оповещениях
    /// </summary>
    public class UnreadNotificationCount
    {
        /// <summary>
        /// Общее кол-во непрочитанных оповещений
        /// </summary>
        public int Total
        {
            get;
            set;
        }

        /// <summary>
        /// Непрочитанных оповещений по типам
        /// </summary>
        public System.Collections.Generic.Dictionary<NotificationType, int> UnreadNotification
        {
            get;
            set;
        }

        /// <summary>
        /// Starts with a zero total and an empty per-type dictionary, so callers can add counts
        /// without a null check.
        /// </summary>
        public UnreadNotificationCount()
        {
            this.Total = 0;
            this.UnreadNotification = new System.Collections.Generic.Dictionary<NotificationType, int>();
        }

        public UnreadNotificationCount(int total, System.Collections.Generic.Dictionary<NotificationType, int> unreadNotifications)
        {
            // The dictionary is stored by reference, not copied, and Total is taken as given
            // rather than summed from it.
            this.UnreadNotification = unreadNotifications;
            this.Total = total;
        }

    }
}
