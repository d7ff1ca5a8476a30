using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Diagrams;
using Rallatro.Models.Annotations;

namespace Rallatro.Models.Diagrams
{
    /// <summary>
    /// Технологическая схема.
    /// </summary>
    [DocIgnore]
    [Table("Map")]
    public class Diagram : IUniqueObject
    {
        /// <summary>
        /// Title limit used by StringLength below. Validation also limits Type to 0–2 and requires
        /// NodeId, when set, to be above zero. A null NodeId passes.
        /// </summary>
        public const int MaxTitleLength = 255;

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Наименование.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxTitleLength)]
        public string Title { get; set; }

        /// <summary>
        /// Признак доступности для всех пользователей.
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Тип схемы (подложки).
        /// </summary>
        [Range(0, 2)]
        public DiagramType Type { get; set; }

        /// <summary>
        /// Идентификатор узла учета, на основе которого формируется схема. Если не задано, то это обычная схема (подложка).
        /// </summary>
        [EntityId]
        public int? NodeId { get; set; }
    }
}
