using System;

namespace Rallatro.Serialization
{
    /// <summary>
    /// Ошибка сериализации или десериализации объекта.
    /// </summary>
    [Serializable]
    public class RallatroSerializationException: Exception
    {
        /// <summary>
        /// Создает ошибку.
        /// </summary>
        /// <param name="message">Текст ошибки.</param>
        public RallatroSerializationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Создает ошибку.
        /// </summary>
        /// <param name="message">Текст ошибки.</param>
        /// <param name="innerException">Вложенная ошибка.</param>
        public RallatroSerializationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
