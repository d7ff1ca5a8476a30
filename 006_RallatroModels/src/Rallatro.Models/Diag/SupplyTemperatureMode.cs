using System;
using System.ComponentModel;

namespace Rallatro.Diag
{
    /// <summary>
    /// Режим горячего водоснабжения.
    /// </summary>
    [Flags]
    public enum SupplyTemperatureMode
    {
        /// <summary>
        /// Не задан.
        /// </summary>
        [Description("Не задан")]
        None = 0,
        
        /// <summary>
        /// Недогрев.
        /// </summary>
        [Description("Недогрев (Т1 < Т1расч)")]
        Underheat = 1,

        /// <summary>
        /// Перегрев.
        /// </summary>
        [Description("Перегрев (Т1 > Т1расч)")]
        Overheat = 2,

        /// <summary>
        /// Штатный режим.
        /// </summary>
        [Description("Штатный режим (Т1 = Т1расч)")]
        Normal = 4,

        /// <summary>
        /// Underheat | Overheat | Normal is 1 | 2 | 4 = 7. Unlike the single flags, All has no
        /// Description attribute.
        /// </summary>
        All = Underheat | Overheat | Normal
    }
}
