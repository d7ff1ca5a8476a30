using System.Collections.Generic;

namespace Rallatro.Interop
{
    /// <summary>
    /// Тип, возвращаемый задачей.
    /// </summary>
    public sealed class ResponseParameters
    {
        /// <summary>
        /// Пустой объект, как альтернатива null.
        /// </summary>
        public static readonly ResponseParameters Empty = new ResponseParameters();

        /// <summary>
        /// Сообщение об ошибке.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Код ошибки.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Данные результата.
        /// </summary>
        public Dictionary<string, object> Data { get; set; }
    }
}
