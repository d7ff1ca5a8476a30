using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Divisions;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Структура, описывающая группу учета
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    [Table("NodeGroup")]
    public class NodeGroup : IDivisionMember, IUniqueObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Комментарий
        /// </summary>
        [StringLength(250)]
        public string Comment
        {
            // Defaults to an empty string, so a new group never has a null comment; limited to 250
            // characters.
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Название группы объектов учета
        /// </summary>
        [Required]
        [StringLength(75, MinimumLength = 1)]
        public string Title { get; set; }


        /// <summary>
        /// Идентификатор службы управляющей данной группой
        /// </summary>
        [EntityId]
        public int? DivisionId
        {
            // Nullable; a group need not belong to any division.
            get;
            set;
        }

        /// <summary>
        /// Является группой-деревом
        /// </summary>
        public bool IsTree
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор группы - родителя
        /// </summary>
        [EntityId]
        public int? ParentId
        {
            // Null for a group with no parent group.
            get;
            set;
        }

        public override string ToString()
        {
            return this.Title;
        }
    }
}
