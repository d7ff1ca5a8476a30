using JetBrains.Annotations;
using Rallatro.Data;

namespace Rallatro.Core
{
    /// <summary>
    /// Existing records are kept unless OverwriteExistingRecords is set. UnitsOfMeasurement takes
    /// the enum's zero value unless set.
    /// </summary>
    public class MeasurePointSetTotalsOptions
    {
        /// <summary>
        /// Specifies whether to overwrite existing data records.
        /// </summary>
        public bool OverwriteExistingRecords { get; set; }

        /// <summary>
        /// Units of measurement of some physical quantities in the supplied records data (to be specified by the user).
        /// Valid for water volume (<see cref="UnitsOfMeasurement.Meter3"/> and <see cref="UnitsOfMeasurement.Liter"/>), energy (<see cref="UnitsOfMeasurement.Joule"/>,
        /// <see cref="UnitsOfMeasurement.WattHour"/>, <see cref="UnitsOfMeasurement.KilowattHour"/>, <see cref="UnitsOfMeasurement.Gcal"/>) and
        /// "V-number" (<see cref="UnitsOfMeasurement.Default"/>, which means no units).
        /// </summary>
        public UnitsOfMeasurement UnitsOfMeasurement { get; set; }
    }
}
