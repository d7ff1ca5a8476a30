using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Настройки порта прибора учета
    /// </summary>
    [DocIgnore]
    [Table("EquipmentModelPortSettings")]
    public class EquipmentModelPortSettings
    {
        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Returns Title unchanged, so an unset title gives null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
