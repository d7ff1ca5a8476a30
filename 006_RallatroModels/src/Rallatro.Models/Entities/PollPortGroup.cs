using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Группа подсистем опроса
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    [Table("PollPortGroup")]
    public class PollPortGroup : IUniqueObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id
        {
            // The Title below is required and must be 1 to 50 characters, the same limit as
            // PollPort.Title.
            get;
            set;
        }

        /// <summary>
        /// Название группы подсистем опроса
        /// </summary>
        [Required]
        [StringLength(50, MinimumLength = 1)]
        public string Title { get; set; }
    }
}
