namespace Rallatro.Models
{
    /// <summary>
    /// Серверные настройки
    /// </summary>
    public class SystemParametersServer
    {
        /// <summary>
        /// Ключ доступа к Джейсон-веб-токенам, используемым для аутентификации веб-клиентов
        /// </summary>
        public string TokenKey { get; set; }

        /// <summary>
        /// Открытый ключ для веб-пуш-уведомлений
        /// </summary>
        public string VapidPublicKey { get; set; }

        /// <summary>
        /// Закрытый ключ для веб-пуш-уведомлений
        /// </summary>
        public string VapidPrivateKey { get; set; }
    }
}
