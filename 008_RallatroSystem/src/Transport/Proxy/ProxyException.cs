using System;
using System.Net;

namespace Rallatro.Networking.Proxy
{
    /// <summary>
    /// Исключение, генерируемое при ошибке на прокси-сервере.
    /// </summary>
    [Serializable]
    public class ProxyException : Exception
    {
        /// <summary>
        /// Код состояния HTTP для ошибки.
        /// </summary>
        public HttpStatusCode StatusCode { get; }
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProxyException"/>, используя код состояния HTTP и сообщение (описание) ошибки.
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="message"></param>
        public ProxyException(HttpStatusCode statusCode, string message) : base(message)
        {
            // The HTTP status from the proxy, or 407 for authentication problems that ProxyClient
            // detects itself.
            StatusCode = statusCode;
        }
    }
}
