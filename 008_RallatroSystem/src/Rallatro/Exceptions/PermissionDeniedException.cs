using System;

namespace Rallatro
{
    /// <summary>
    /// Исключение возникает, когда текущему пользователю не разрешено выполнять операцию.
    /// </summary>
    [Serializable]
    public class PermissionDeniedException : RallatroException
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PermissionDeniedException"/> с сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        public PermissionDeniedException(string message)
            : base(message)
        {
        }
    }
}
