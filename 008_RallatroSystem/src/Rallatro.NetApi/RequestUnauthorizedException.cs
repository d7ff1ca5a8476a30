using System;
using System.Net;

namespace Rallatro.Networking
{
    /// <summary>
    /// Вызывается при возникновении ошибки при авторизации запроса, сгенерированного пользователем вручную.
    /// </summary>
    [Serializable]
    public class RequestUnauthorizedException : RequestProcessingException
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса с заданным сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        /// <param name="httpStatus">Код состояния HTTP-запроса</param>
        public RequestUnauthorizedException(string message, HttpStatusCode httpStatus) : base(message, httpStatus) { }
    }
}
