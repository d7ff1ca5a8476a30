using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    public class ServicingStatus : IUniqueObject
    {
        /// <summary>
        /// Ids up to 1000 inclusive count as system statuses through IsSystem. A status stored with
        /// a lower Id is treated as system.
        /// </summary>
        public int Id { get; set; }

        [Required(AllowEmptyStrings = false)]
        [StringLength(100)]
        public string Title { get; set; }

        /// <summary>
        /// Stored in an int column regardless of the enum's underlying type.
        /// </summary>
        [Column(TypeName = "int")]
        public MeasurePointState State { get; set; }

        public bool DisableAutoPoll { get; set; }

        public bool DisableDiag { get; set; }

        /// <summary>
        /// Флаг, указывающий, является ли статус "системным".
        /// </summary>
        [NotMapped]
        public bool IsSystem => Id <= 1000;

        /// <summary>
        /// Returns the string representation of the value of this instance.
        /// </summary>
        /// <returns>A string representation.</returns>
        public override string ToString()
        {
            return Title;
        }
    }
}
