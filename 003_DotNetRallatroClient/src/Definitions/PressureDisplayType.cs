namespace Rallatro.Common
{
    /// <summary>
    /// Способ отображения давлений
    /// </summary>
    public enum PressureDisplayType : byte
    {
        /// <summary>
        /// Абсолютное
        /// </summary>
        Absolute = 0,
        /// <summary>
        /// Избыточное
        /// </summary>
        Excess = 1
    }
}
