using System.ComponentModel;

namespace Rallatro.Core.Hardware
{
    /// <summary>
    /// Состояние батареи прибора учета.
    /// </summary>
    public enum BatteryState
    {
        /// <summary>
        /// Заряд батареи в норме.
        /// </summary>
        [Description("Норма")]
        Ok,

        /// <summary>
        /// Низкий заряд батареи.
        /// </summary>
        [Description("Низкий заряд")]
        Low,
    }
}
