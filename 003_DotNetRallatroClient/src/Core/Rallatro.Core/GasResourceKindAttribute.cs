/*
 * System-type preset attribute that holds only the Gas flag.
 */
namespace Rallatro.Core
{
    public class GasResourceKindAttribute : SystemTypesAttribute
    {
        public GasResourceKindAttribute()
            : base(SystemType.Gas) { }
    }
}
