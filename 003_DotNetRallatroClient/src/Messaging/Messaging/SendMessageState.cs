using System.ComponentModel;

namespace Rallatro.Messaging
{
    /// <summary>
    /// Статус отправки сообщения.
    /// </summary>
    public enum SendMessageState : byte
    {
        /// <summary>
        /// Успешно отправлено.
        /// </summary>
        [Description("Успешно отправлено")]
        SendSuccess = 0,

        /// <summary>
        /// Ожидание отправки.
        /// </summary>
        [Description("Ожидание отправки")]
        SendPending = 1,

        /// <summary>
        /// Ожидание повторной попытки отправки.
        /// </summary>
        [Description("Ожидание повторной отправки")]
        RetryPending = 2,

        /// <summary>
        /// Ошибка отправки.
        /// </summary>
        [Description("Ошибка отправки")]
        SendError = 3,

        /// <summary>
        /// Истекло время ожидания.
        /// </summary>
        [Description("Истекло время ожидания")]
        MessageExpired = 4,

        /// <summary>
        /// Отменено пользователем.
        /// </summary>
        [Description("Отменено пользователем")]
        UserCancelled = 5
    }
}
