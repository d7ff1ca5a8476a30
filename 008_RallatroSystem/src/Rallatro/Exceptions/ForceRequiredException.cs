using System;

namespace Rallatro
{
    /// <summary>
    /// Исключение возникает, когда сервер требует подтвердить сохранение флагом force.
    /// </summary>
    [Serializable]
    public class ForceRequiredException : RallatroException
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ForceRequiredException"/> с сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        public ForceRequiredException(string message)
            : base(message)
        {
        }
    }
}
