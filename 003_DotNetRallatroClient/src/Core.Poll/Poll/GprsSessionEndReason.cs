using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Возможные причины завершения сеанса GPRS-соединения.
    /// </summary>
    public enum GprsSessionEndReason : byte
    {
        /// <summary>
        /// Неизвестно.
        /// </summary>
        [Description("Неизвестно")]
        None = 0,

        /// <summary>
        /// Инициатива удалённой стороны.
        /// </summary>
        [Description("По инициативе удалённой стороны")]
        ConnectionResetByPeer = 1,

        /// <summary>
        /// Подключение было отключено сервером.
        /// </summary>
        [Description("Отключен сервером")]
        DisconnectedByServer = 2,

        /// <summary>
        /// Подключение было отключено сервером и была отправлена команда остановки.
        /// </summary>
        [Description("Отправлена команда остановки")]
        DisconnectedAndStoppedAfterPoll = 3,

        /// <summary>
        /// Отключение службы опроса.
        /// </summary>
        [Description("Отключение службы опроса")]
        PollServiceDisconnected = 4,

        /// <summary>
        /// Остановка сервера.
        /// </summary>
        [Description("Остановка сервера")]
        ServerShutdown = 5,

        /// <summary>
        /// Сессия была прервана по таймауту неактивности.
        /// </summary>
        [Description("Вышел таймаут неактивности")]
        IdleTimeout = 6,

        /// <summary>
        /// Подключен повторно.
        /// </summary>
        [Description("Подключен повторно")]
        Reconnect = 7,

        /// <summary>
        /// Ошибка идентификации.
        /// </summary>
        [Description("Ошибка идентификации")]
        IdentifyError = 8,

        /// <summary>
        /// Отключен ранее.
        /// </summary>
        [Description("Отключен ранее")]
        AlreadyDisconnected = 9
    }
}
