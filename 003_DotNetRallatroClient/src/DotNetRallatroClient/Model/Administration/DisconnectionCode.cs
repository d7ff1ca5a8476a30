using System.ComponentModel;

namespace Rallatro.Administration
{
    /// <summary>
    /// Коды причины отключения сессии
    /// </summary>
    public enum DisconnectionCode
    {
        /// <summary>
        /// По запросу клиента
        /// </summary>
        [Description("По запросу клиента")]
        Normal,

        /// <summary>
        /// Разорвано по требованию пользователя Rallatro.NET "Администратор"
        /// </summary>
        [Description("Отключен администратором")]
        ByAdmin,

        /// <summary>
        /// Установка обновления OBTEMEX УЧЕТ
        /// </summary>
        [Description("Установка обновления OBTEMEX УЧЕТ")]
        ServerUpdate,

        /// <summary>
        /// Нарушен правила лицензии, подключено слишком много пользователей
        /// </summary>
        [Description("Превышено количество лицензий")]
        LicenseCountExceeded,

        /// <summary>
        /// Остановка сервера Rallatro.NET
        /// </summary>
        [Description("Остановка сервера OBTEMEX УЧЕТ")]
        ServerStop = 5,

        /// <summary>
        /// Нарушен протокол обмена с сервером
        /// </summary>
        [Description("Нарушен протокол обмена с сервером")]
        ProtocolViolation,

        /// <summary>
        /// Разрыв канала связи
        /// </summary>
        [Description("Соединение было неожиданно разорвано")]
        ConnectionBreak,

        /// <summary>
        /// Отключение за бездействие клиента
        /// </summary>
        [Description("Время неактивности подключения истекло")]
        ClientInactivity,

        /// <summary>
        /// Изменение пароля
        /// </summary>
        [Description("Изменён пароль пользователя")]
        PasswordChange,

        /// <summary>
        /// Отключение вызвано тем, что сессия была открыта устаревшей версией
        /// клиентского приложения
        /// </summary>
        [Description("Не удалось восстановить сеанс. Войдите в систему заново")]
        InvalidToken,

        /// <summary>
        /// Соединение еще не установлено (причина по умолчанию до завершения входа)
        /// </summary>
        [Description("Соединение не установлено")]
        ConnectionUninitialized,

        /// <summary>
        /// Сервер не подтвердил завершение сеанса за отведенное время
        /// </summary>
        [Description("Не удалось завершить сеанс")]
        LogoutFailed
    }
}
