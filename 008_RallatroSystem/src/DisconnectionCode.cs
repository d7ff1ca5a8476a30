using System.ComponentModel;

namespace Rallatro.Administration
{
    /// <summary>
    /// Код отключения клиента.
    /// </summary>
    public enum DisconnectionCode 
    {
        /// <summary>
        /// Клиент закрыл соединение.
        /// </summary>
        [DescriptionAttribute("По запросу клиента")] 
        Normal = 0,

        /// <summary>
        /// Администратор отключил соединение.
        /// </summary>
        [DescriptionAttribute("Отключен администратором")] 
        ByAdmin = 1,

        /// <summary>
        /// Происходит установка обновления ЛЭРС УЧЕТ.
        /// </summary>
        [DescriptionAttribute("Установка обновления ЛЭРС УЧЕТ")] 
        ServerUpdate = 2,

        /// <summary>
        /// Превышено количество доступных лицензий на ПО ЛЭРС УЧЕТ.
        /// </summary>
        [DescriptionAttribute("Превышено количество лицензий")] 
        LicenseCountExceeded = 3,

        /// <summary>
        /// Превышено число одновременных сеансов для пользовательской учетной записи.
        /// </summary>
        [DescriptionAttribute("Превышено число одновременных сеансов для учетной записи")] 
        UserSessionCountExceeded = 4,

        /// <summary>
        /// Происходит остановка сервера ЛЭРС УЧЕТ.
        /// </summary>
        [DescriptionAttribute("Остановка сервера ЛЭРС УЧЕТ")] 
        ServerStop = 5,

        /// <summary>
        /// Нарушен протокол обмена с сервером.
        /// </summary>
        [DescriptionAttribute("Нарушен протокол обмена с сервером")] 
        ProtocolViolation = 6,

        /// <summary>
        /// Соединение было неожиданно разорвано.
        /// </summary>
        [DescriptionAttribute("Соединение было неожиданно разорвано")] 
        ConnectionBreak = 7,

        /// <summary>
        /// Соединение было разорвано сервером по причине истечения времени неактивности подключения.
        /// </summary>
        [DescriptionAttribute("Время неактивности подключения истекло")] 
        ClientInactivity = 8,
    }
}
