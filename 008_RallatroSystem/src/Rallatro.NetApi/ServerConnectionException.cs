using System;

namespace Rallatro.Networking
{
    /// <summary>
    /// Исключение, вызывается при возникновении проблем с сетевым подключением на сервере
    /// (вызывается обрывом соединения, таймаутом, т.д.)
    /// </summary>
    [Serializable]
    public class ServerConnectionException : Exception
    {
        internal ServerConnectionException(string message) : base(message) { }
        /// <summary>
        /// LoginAsync uses this form to wrap an IOException, keeping it as the inner exception.
        /// </summary>
        internal ServerConnectionException(string message, Exception innerException) : base(message, innerException) { }
    }
}
