/*
 * Links one measure point to tariff schedule ids, with an EveryDay column and one column per
 * weekday.
 */
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    [Table("MeasurePointTariffSchedule")]
    public class MeasurePointTariffSchedule
    {
        /// <summary>
        /// MeasurePointId is the key, so each measure point has at most one row.
        /// </summary>
        [Key]
        [Required]
        [EntityId]
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Null in any of these columns means no schedule id is stored for that day.
        /// </summary>
        [EntityId]
        public int? EveryDay { get; set; }

        [EntityId]
        public int? Monday { get; set; }

        [EntityId]
        public int? Tuesday { get; set; }

        [EntityId]
        public int? Wednesday { get; set; }

        [EntityId]
        public int? Thursday { get; set; }

        [EntityId]
        public int? Friday { get; set; }

        [EntityId]
        public int? Saturday { get; set; }

        [EntityId]
        public int? Sunday { get; set; }
    }
}
