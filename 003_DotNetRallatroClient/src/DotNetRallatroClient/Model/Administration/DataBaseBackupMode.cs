/*
 * Byte-backed backup setting, with Disabled 0, Always 1 and Demand 2 in declaration order.
 */
namespace Rallatro.Administration
{
    public enum DataBaseBackupMode : byte
    {
        Disabled,
        Always,
        Demand
    }
}
