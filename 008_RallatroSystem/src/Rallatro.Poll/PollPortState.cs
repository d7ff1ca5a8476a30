using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Состояние порта опроса.
    /// </summary>
    public enum PollPortState
    {
        /// <summary>
        /// Порт готов к опросу.
        /// </summary>
        [Description("Готов")]
        Ready,

        /// <summary>
        /// Все соединения порта заняты сеансами опроса.
        /// </summary>
        [Description("Занят")]
        Busy,

        /// <summary>
        /// Порт выключен.
        /// </summary>
        [Description("Выключен")]
        Disabled,

        /// <summary>
        /// Порт не активирован сервисом опроса.
        /// </summary>
        [Description("Не активирован")]
        NotActivated,

        /// <summary>
        /// Порт заблокирован.
        /// </summary>
        [Description("Заблокирован")]
        Blocked,
    }
}
