using System.ComponentModel.DataAnnotations;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Определяет значения для атрибутов пользователя в условиях прибора учета.
    /// </summary>
    public class EquipmentModelAttributeValue
    {
        /// <summary>
        /// Maximum Value length, enforced by StringLength on Value. Value carries no Required
        /// attribute, so it may be null.
        /// </summary>
        public const int CustomAttributeMaxValueLength = 200;

        /// <summary>
        /// Значение идентификатора.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Значение идентификатора атрибута пользоателя.
        /// </summary>
        public int CustomAttributeId { get; set; }

        /// <summary>
        /// Значение идентификатора условий прибора учета.
        /// </summary>
        public int EquipmentModelId { get; set; }

        /// <summary>
        /// Значение атрибута.
        /// </summary>
        [StringLength(CustomAttributeMaxValueLength)]
        public string Value { get; set; }
    }
}
