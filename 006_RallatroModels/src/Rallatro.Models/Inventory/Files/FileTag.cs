using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models.Inventory.Files
{
    [Table("FileTag")]
    public class FileTag : IUniqueObject
    {
        /// <summary>
        /// Title limit used by StringLength below. Required with AllowEmptyStrings false rejects
        /// null, empty and whitespace-only titles.
        /// </summary>
        public const int MaxTitleLength = 100;

        /// <summary>
        ///     Идентификатор записи.
        /// </summary>
        public int Id { get; set; }

         /// <summary>
        ///     Наименование или краткое описание.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxTitleLength)]
        public string Title { get; set; }

        /// <summary>
        ///     Флаг системного тега.
        /// </summary>
        public bool IsSystem { get; set; }
    }
}
