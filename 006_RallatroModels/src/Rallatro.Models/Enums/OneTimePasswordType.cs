namespace Rallatro.Models
{
    /// <summary>
    /// Способ получения одноразового пароля (второй фактор входа).
    /// </summary>
    public enum OneTimePasswordType
    {
        /// <summary>
        /// Не используется.
        /// </summary>
        None = 0,

        /// <summary>
        /// По электронной почте.
        /// </summary>
        Email = 1,

        /// <summary>
        /// В SMS-сообщении.
        /// </summary>
        Sms = 2,

        /// <summary>
        /// В Telegram.
        /// </summary>
        Telegram = 3,
    }
}
