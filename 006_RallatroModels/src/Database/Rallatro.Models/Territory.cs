using Rallatro.Core;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Территория
    /// </summary>
    [DocIgnore]
    public class Territory : IUniqueObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Родительская территория
        /// </summary>
        [EntityId]
        public int? ParentId { get; set; }

        /// <summary>
        /// Смещение относительно часового пояса UTC 0 для точек учета, привязанных к данной территории.
        /// В данный момент, TimeZoneOffset реализуется как смещение в часах.
        /// </summary>
        public short TimeZoneOffset { get; set; }

        /// <summary>
        /// Идентификатор точки учета, с которой будут скопированы настройки по построению суточных разрезов.
        /// </summary>
        [EntityId]
        public int? CopyMeasurePointId { get; set; }

        /// <summary>
        /// Среднемесячные температуры территории
        /// </summary>
        public float[] MonthStdTemperature { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        [Required]
        [StringLength(128, MinimumLength = 1)]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Shows the territory by Name, which defaults to empty. MonthStdTemperature has no
        /// initializer and no length check here, so it may be null or any length.
        /// </summary>
        public override string ToString() => Name;
    }
}
