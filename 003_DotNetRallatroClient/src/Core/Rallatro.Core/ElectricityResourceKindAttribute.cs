/*
 * System-type preset attribute that holds only the Electricity flag.
 */
namespace Rallatro.Core
{
    public class ElectricityResourceKindAttribute : SystemTypesAttribute
    {
        public ElectricityResourceKindAttribute()
            : base(SystemType.Electricity) { }
    }
}
