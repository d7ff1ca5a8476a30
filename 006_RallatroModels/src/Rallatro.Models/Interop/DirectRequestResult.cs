namespace Rallatro.Interop
{
    /// <summary>
    ///     Enum representing the result of a direct request to a serial port.
    /// </summary>
    public enum DirectRequestResult
    {
        /// <summary>
        /// Success.
        /// </summary>
        Success,
        /// <summary>
        ///  Expired tries.
        /// </summary>
        TriesExpired
    }
}
