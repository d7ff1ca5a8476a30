using System;
using System.Runtime.Serialization;

namespace Rallatro
{
    /// <summary>
    /// Базовое исключение SDK Rallatro: ошибка, о которой сообщается пользователю.
    /// </summary>
    [Serializable]
    public class RallatroException : Exception
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroException"/>.
        /// </summary>
        public RallatroException()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroException"/> с сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        public RallatroException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroException"/> с сообщением и внутренним исключением.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        /// <param name="innerException">Исключение, вызвавшее текущее.</param>
        public RallatroException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса при десериализации.
        /// </summary>
        protected RallatroException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
