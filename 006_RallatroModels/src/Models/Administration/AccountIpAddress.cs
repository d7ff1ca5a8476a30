namespace Rallatro.Models
{
    /// <summary>
    /// Диапазон IP-адресов учетной записи пользователя.
    /// </summary>
    public class AccountIpAddress
    {
        /// <summary>
        /// Идентификатор учетной записи пользователя системы.
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// IP-адрес (версии 4 или 6) - начало диапазона
        /// </summary>
        public string StartIP { get; set; }

        /// <summary>
        /// IP-адрес (версии 4 или 6) - окончание диапазона
        /// </summary>
        public string EndIP { get; set; }

        /// <summary>
        /// Подсеть (если указана подсеть, то StartIP и EndIP не указываются)
        /// </summary>
        public string Prefix { get; set; }
        /// <summary>
        /// Количество разрядов в запрошенных ограничениях.
        /// </summary>
        public int PrefixLength { get; set; }
    }
}
