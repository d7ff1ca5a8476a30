using System;

namespace Rallatro
{
    /// <summary>
    /// Исключение возникает, когда отсутствует подключение к серверу или оно было закрыто.
    /// </summary>
    [Serializable]
    public class NoConnectionException : RallatroException
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NoConnectionException"/> со стандартным сообщением.
        /// </summary>
        public NoConnectionException()
            : base(string.Format(Properties.ServerConnectionErrors.Error_not_connected_or_connection_break, string.Empty))
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NoConnectionException"/> с сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        public NoConnectionException(string message)
            : base(message)
        {
        }
    }
}
