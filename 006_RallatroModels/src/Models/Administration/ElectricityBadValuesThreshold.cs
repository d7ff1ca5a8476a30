using Rallatro.Core;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Пороговые значения для параметров электроснабжения.
    /// </summary>
    [DocIgnore]
    public class ElectricityBadValuesThreshold : SupplySystemBadValuesThreshold
    {
        /// <summary>
        /// Отчетная система
        /// </summary>
        public override SystemType SystemType { get { return SystemType.Electricity; } }
        /// <summary>
        /// Пороговые значения параметров качества электроэнергии
        /// </summary>
        public BadValuesThreshold[] ElectricityQualityBadValuesThresholds { get; set; }
    }
}
