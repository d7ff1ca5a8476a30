using System;
using System.Runtime.Serialization;

namespace Rallatro.Networking
{
    /// <summary>
    /// Исключение, возникающее при возникновении проблем с сетевым подключением
    /// (вызывается обрывом соединения, таймаутом, т.д.)
    /// </summary>
    public class RequestConnectionException : Exception
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса с заданным сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        public RequestConnectionException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestConnectionException"/> class with the specified 
        /// serialization and context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        public RequestConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
