using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Пользовательский атрибут
    /// </summary>
    [Table("CustomAttribute")]
    public class CustomAttribute : Rallatro.Core.IUniqueObject
    {
        /// <summary>
        /// Maximum Title length, enforced through the StringLength attribute on Title. Changing it
        /// changes what validation accepts.
        /// </summary>
        public const int MaxTitleLength = 100;

        /// <summary>
        /// Maximum Code length, enforced by StringLength on Code. Code is also required and must
        /// not be empty.
        /// </summary>
        public const int MaxCodeLength = 36;

        /// <summary>
        /// Maximum Comment length. Comment may be empty but starts as an empty string, not null.
        /// </summary>
        public const int MaxCommentLength = 500;

        /// <summary>
        /// Идентификатор пользовательского атрибута.
        /// </summary>
        public int Id { get; set; }
        
        /// <summary>
        /// Название атрибута.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxTitleLength)]
        public string Title { get; set; }

        /// <summary>
        /// Код атрибута, по которому может производится запрос к источнику данных.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxCodeLength)]
        public string Code { get; set; }

        /// <summary>
        /// Объекты учета, для которых доступен атрибут
        /// </summary>
        [Required]
        [Range(1, 7)]
        public AttributeEntities Entities { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        [StringLength(MaxCommentLength)]
        public string Comment { get; set; } = string.Empty;
    }
}
