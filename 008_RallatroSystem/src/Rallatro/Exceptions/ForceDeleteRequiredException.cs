using System;

namespace Rallatro
{
    /// <summary>
    /// Исключение возникает, когда сервер требует подтвердить удаление флагом force.
    /// </summary>
    [Serializable]
    public class ForceDeleteRequiredException : RallatroException
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ForceDeleteRequiredException"/> с сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        public ForceDeleteRequiredException(string message)
            : base(message)
        {
        }
    }
}
