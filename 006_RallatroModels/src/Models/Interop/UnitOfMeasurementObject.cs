using Rallatro.Data;

namespace Rallatro.Interop {
    /// <summary>
    /// Pairs a parameter category with the unit wanted for it.
    /// </summary>
    public class UnitOfMeasurementObject {
        /// <summary>
        /// Категория параметра (объем, масса, давление...).
        /// </summary>
        public DataParameterCategory Category { get; set; }
        /// <summary>
        /// Единица.
        /// </summary>
        public Unit Unit { get; set; }
    }
}
