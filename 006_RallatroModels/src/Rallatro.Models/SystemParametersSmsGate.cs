namespace Rallatro.Models
{
    ///<summary>
    /// Параметры шлюза отправки SMS - сообщений
    ///</summary>
    public class SystemParametersSmsGate
    {
        /// <summary>
        /// Настройка позволяет указать сервер отправки в виде Http-сервера
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Адрес сервера отправки SMS для использования
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Порт сервера отправки SMS для использования
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Логин для авторизации на сервере отправки SMS
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Пароль для авторизации на сервере отправки SMS
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Наименование отправителя SMS
        /// </summary>
        public string SenderName { get; set; }
    }
}
