/*
 * Entity for the Supplier table. Validation requires a title of 1 to 100 characters, applies the
 * RequiredSystemType check to the system types, and limits contacts to 500 characters and the
 * comment to 1000. Contacts and Comment default to empty strings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    [Table("Supplier")]
    public class Supplier : IUniqueObject
    {
        public const int MaxTitleLength = 100;
        public const int MaxContactsLength = 500;
        public const int MaxCommentLength = 1000;

        public int Id { get; set; }

        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxTitleLength, MinimumLength = 1)]
        public string Title { get; set; }

        [RequiredSystemType]
        public SystemType SystemTypes { get; set; }

        [StringLength(MaxContactsLength)]
        public string Contacts { get; set; } = string.Empty;

        [StringLength(MaxCommentLength)]
        public string Comment { get; set; } = string.Empty;
    }
}
