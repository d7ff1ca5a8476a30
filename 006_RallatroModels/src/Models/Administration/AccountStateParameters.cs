using Rallatro.Diag;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры оповещения учетной записи о сбоях ПУ
    /// </summary>
    public record AccountStateParameters
    {
        /// <summary>
        /// Произведена ли настройка оповещения
        /// </summary>
        [Required]
        public bool IsSet { get; set; }

        /// <summary>
        /// Типы сбоев
        /// </summary>
        [Required]
        public IncidentType[] IncidentTypes { get; set; }
    }
}
