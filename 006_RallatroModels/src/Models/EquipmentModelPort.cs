using Rallatro.Models.Annotations;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Доступный порт прибора учета
    /// </summary>
    [DocIgnore]
    [Table("EquipmentModelPort")]
    public class EquipmentModelPort
    {
        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Наименование (E1, E2, COM1, COM2)
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Возможные настройки порта
        /// </summary>
        public ICollection<EquipmentModelPortSettings> Settings { get; set; }

        /// <summary>
        /// Returns Title as is. A port without a title therefore prints as null, not as an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
