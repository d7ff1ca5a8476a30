using System;

namespace Rallatro.Networking.Proxy
{
    /// <summary>
    /// Исключение, которое генерируется при возникновении ошибки разбора ответа прокси-сервера.
    /// </summary>
    [Serializable]
    internal class ProxyResponseException : Exception
    {
        /// <summary>
        /// Raised when the proxy reply cannot be read or parsed; a parsed error status raises
        /// ProxyException instead.
        /// </summary>
        public ProxyResponseException(string message) : base(message) { }
    }
}
