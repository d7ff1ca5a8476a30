using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры для запроса проверки выражения для формулы
    /// </summary>
    public class CheckUserExpressionRequestParameters
    {
        /// <summary>
        /// Проверяемое выражение
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Expression { get; set; }

        /// <summary>
        /// Тип данных, получаемых в результате вычисления выражения
        /// </summary>
        public ExpressionReturnType? DataType { get; set; }
    }
}
