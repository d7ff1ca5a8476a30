using System;
using System.Collections.Generic;
using Rallatro.Core;

namespace Rallatro
{
    /// <summary>
    /// Ошибка, которую сервер Rallatro вернул в расширенном ответе (код ошибки, сообщение и данные).
    /// </summary>
    [Serializable]
    public class RallatroServerException : RallatroException
    {
        /// <summary>
        /// Ключ данных ответа, в котором сервер передает категорию ошибки.
        /// </summary>
        internal const string ErrorCategoryKey = "ErrorCategory";

        /// <summary>
        /// Возвращает код ошибки, переданный сервером.
        /// </summary>
        public int ErrorCode { get; }

        /// <summary>
        /// Возвращает код ошибки в виде перечисления <see cref="Rallatro.ErrorCode"/>.
        /// </summary>
        public ErrorCode Error => (ErrorCode)ErrorCode;

        /// <summary>
        /// Возвращает дополнительные данные об ошибке, переданные сервером.
        /// </summary>
        public IReadOnlyDictionary<string, object> ErrorData { get; }

        /// <summary>
        /// Возвращает категорию ошибки, если сервер ее передал; иначе <see cref="Core.ErrorCategory.None"/>.
        /// </summary>
        public ErrorCategory ErrorCategory
        {
            get
            {
                if (ErrorData != null && ErrorData.TryGetValue(ErrorCategoryKey, out object value) && value != null &&
                    Enum.TryParse(value.ToString(), out ErrorCategory category))
                {
                    return category;
                }
                return ErrorCategory.None;
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroServerException"/>.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        /// <param name="errorCode">Код ошибки.</param>
        /// <param name="data">Дополнительные данные об ошибке.</param>
        public RallatroServerException(string message, int errorCode, Dictionary<string, object> data)
            : base(message)
        {
            ErrorCode = errorCode;
            ErrorData = data ?? new Dictionary<string, object>();
        }
    }
}
