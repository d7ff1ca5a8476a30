/*
 * Entity stored in table BalanceGroup, with an id and a required non-empty title; it also carries
 * head and child measure point ids and nested group ids.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    [Table("BalanceGroup")]
    public class BalanceGroup : IUniqueObject
    {
        public int Id { get; set; }

        [Required, MinLength(1)]
        public string Title { get; set; }

        /// <summary>
        /// Entity Framework ignores these NotMapped arrays, so the table row holds only Id and
        /// Title; the arrays start null.
        /// </summary>
        [NotMapped]
        public int[] HeadMeasurePoints { get; set; }

        [NotMapped]
        public int[] ChildMeasurePoints { get; set; }

        [NotMapped]
        public int[] NestedGroups { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
