/*
 * Holds the default display units for supply systems, both as an object and as a string form.
 */
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class SystemParametersDefaultDisplayUnits
    {
        public SupplySystemsDefaultDisplayUnits SupplySystemsDefaultDisplayUnits { get; set; }

        public string SupplySystemsDefaultDisplayUnitsSerialized { get; set; }
    }
}
