using System;

namespace Rallatro.Networking
{
    /// <summary>
    /// Исключение, возникающее при неудачной аутентификации пользователя.
    /// </summary>
    [Serializable]
    public class AuthorizationFailedException : Exception
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса с заданным сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        public AuthorizationFailedException(string message) : base(message) { }
    }
}
