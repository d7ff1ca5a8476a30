namespace Rallatro.Interop
{
    /// <summary>
    ///     Enum representing types of electric value.
    /// </summary>
    public enum ElectricValueType
    {
        /// <summary>
        /// None is the default value 0, and the other members number 1 to 3.
        /// </summary>
        None,
        ArchivePower,
        PowerProfile,
        ElectricCurrents
    }
}
