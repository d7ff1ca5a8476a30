using Rallatro.Core;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Тарифное расписание
    /// </summary>
    [Table("TariffSchedule")]
    public class TariffSchedule : IUniqueObject
    {
        /// <summary>
        /// Максимально допустимая длина строки с названием расписания
        /// </summary>
        public const int MaxTitleLength = 250;

        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxTitleLength)]
        public string Title { get; set; }

        /// <summary>
        /// Период 1ой зоны
        /// </summary>
        [Required]
        public TariffPeriod First { get; set; }

        /// <summary>
        /// Период 2ой зоны
        /// </summary>
        public TariffPeriod Second { get; set; }

        /// <summary>
        /// Период 3ей зоны
        /// </summary>
        public TariffPeriod Third { get; set; }

        /// <summary>
        /// Период 4ой зоны
        /// </summary>
        public TariffPeriod Fourth { get; set; }

        /// <summary>
        /// Shows the schedule by Title. Title has no initializer, so this returns null on a fresh
        /// instance. Only First is marked Required; the other zones may stay null.
        /// </summary>
        public override string ToString() => Title;
    }
}
