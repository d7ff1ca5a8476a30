using Rallatro.Core;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Пороговые значения для отчетной системы.
    /// </summary>
    /// <remarks>
    /// Базовый класс, как правило, используется для типа <see cref="Core.SystemType.ControlDevices"/>.
    /// </remarks>
    [DocIgnore]
    public class SupplySystemBadValuesThreshold
    {
        /// <summary>
        /// Отчетная система
        /// </summary>
        public virtual SystemType SystemType { get; set; }
        /// <summary>
        /// Пороговые значения параметров учета потребления
        /// </summary>
        public BadValuesThreshold[] ConsumptionBadValuesThresholds { get; set; }
    }
}
