using JetBrains.Annotations;
using Rallatro.Data;

namespace Rallatro.Core
{
    /// <summary>
    /// By default existing records are kept and pressure type is None. ElectricDataKind and
    /// UnitsOfMeasurement take their enums' zero values unless set.
    /// </summary>
    public class MeasurePointSetConsumptionOptions
    {
        /// <summary>
        /// Specifies whether to overwrite existing data records.
        /// </summary>
        public bool OverwriteExistingRecords { get; set; }

        /// <summary>
        /// Consumption data type (active, reactive energy or power).
        /// </summary>
        public ElectricDataKind ElectricDataKind { get; set; }

        /// <summary>
        /// Pressure data type (cold water and gas).
        /// </summary>
        public PressureType PressureType { get; set; } = PressureType.None;

        /// <summary>
        /// Units of measurement of some physical quantities in the supplied records data (to be specified by the user).
        /// Valid for active energy (<see cref="UnitsOfMeasurement.WattHour"/> and <see cref="UnitsOfMeasurement.KilowattHour"/>), "V-number" and pressure (<see cref="UnitsOfMeasurement.MegaPascal"/> and
        /// <see cref="UnitsOfMeasurement.KiloPascal"/>).
        /// </summary>
        public UnitsOfMeasurement UnitsOfMeasurement { get; set; }
    }
}
