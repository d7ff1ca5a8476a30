using System.Net;

namespace Rallatro.Networking
{
    /// <summary>
    /// Представляет настройки прокси-сервера.
    /// </summary>
    public class ProxySettings
    {
        /// <summary>
        /// Хост прокси-сервера.
        /// </summary>
        public string Host { get; set; }
        /// <summary>
        /// Порт подключения.
        /// </summary>
        public ushort Port { get; set; }
        /// <summary>
        /// Признак необходимости обхода прокси для локальных запросов.
        /// </summary>
        public bool BypassOnLocal { get; set; }
        /// <summary>
        /// Информация о сведениях аутентификации.
        /// </summary>
        public AuthenticationInfo AuthenticationInfo { get; set; }

        public static ProxySettings GetSystemDefaultProxy()
        {
            var wp = WebProxy.GetDefaultProxy();

            // Returns null when no system proxy address is set; only host, port and bypass flag
            // are copied, not credentials.
            if (wp.Address == null)
                return null;

            // The cast to ushort keeps any valid TCP port, 0 to 65535, unchanged.
            return new ProxySettings() { Host = wp.Address.Host, Port = (ushort)wp.Address.Port, BypassOnLocal = wp.BypassProxyOnLocal };
        }
    }
}
