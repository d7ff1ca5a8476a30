namespace Rallatro.Common
{
    /// <summary>
    /// Способ отображения избыточного давления.
    /// </summary>
    public enum PressureDisplayType
    {
        /// <summary>
        /// Абсолютное давление.
        /// </summary>
        Absolute,

        /// <summary>
        /// Избыточное давление.
        /// </summary>
        Excess
    }
}
