using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Результат подтверждения выдачи разрешения
    /// </summary>
    public class ProceedOAuth2Response
    {
        /// <summary>
        /// Одноразовый код
        /// </summary>
        [Required]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Состояние запроса
        /// </summary>
        [Required]
        public string State { get; set; } = string.Empty;
    }
}
