/*
 * Holds one threshold set per supply system and maps a SystemType value to the matching property
 * through Get and Set. Both methods switch on the same eight cases, so a new system needs a
 * property and a case in each. Any other value, such as None or a combination of flags, throws
 * ArgumentOutOfRangeException. Electricity is stored in its own subtype, which adds the quality
 * threshold list.
 */
using Rallatro.Core;
using Rallatro.Models.Annotations;
using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Пороговые значения для снижения.
    /// </summary>
    [DocIgnore]
    public class SystemsBadValuesThresholds
    {
        public SupplySystemBadValuesThreshold SteamBadValuesThreshold { get; set; }
        public SupplySystemBadValuesThreshold HeatBadValuesThreshold { get; set; }
        public SupplySystemBadValuesThreshold ControlBadValuesThreshold { get; set; }
        public SupplySystemBadValuesThreshold HotWaterBadValuesThreshold { get; set; }
        public SupplySystemBadValuesThreshold ColdWaterBadValuesThreshold { get; set; }
        public SupplySystemBadValuesThreshold SewageBadValuesThreshold { get; set; }
        public SupplySystemBadValuesThreshold GasBadValuesThreshold { get; set; }
        public ElectricityBadValuesThreshold ElectricityBadValuesThreshold { get; set; }

        /// <summary>
        /// Returns the stored object as is, so it is null if nothing was set. The electricity entry
        /// comes back typed as the base class, so callers must cast it to reach its quality
        /// thresholds.
        /// </summary>
        public SupplySystemBadValuesThreshold Get(SystemType systemType)
        {
            switch (systemType)
            {
                case SystemType.ColdWater: return ColdWaterBadValuesThreshold;
                case SystemType.Electricity: return ElectricityBadValuesThreshold;
                case SystemType.Gas: return GasBadValuesThreshold;
                case SystemType.Heat: return HeatBadValuesThreshold;
                case SystemType.HotWater: return HotWaterBadValuesThreshold;
                case SystemType.Sewage: return SewageBadValuesThreshold;
                case SystemType.Steam: return SteamBadValuesThreshold;
                case SystemType.Control: return ControlBadValuesThreshold;
                default: throw new ArgumentOutOfRangeException(nameof(systemType));
            }
        }

        /// <summary>
        /// For Electricity the value must be an ElectricityBadValuesThreshold instance: a plain
        /// base instance makes the cast throw InvalidCastException, while null is stored without
        /// error.
        /// </summary>
        public void Set(SystemType systemType, SupplySystemBadValuesThreshold threshods)
        {
            switch (systemType)
            {
                case SystemType.ColdWater: ColdWaterBadValuesThreshold = threshods; break;
                case SystemType.Electricity: ElectricityBadValuesThreshold = (ElectricityBadValuesThreshold)threshods; break;
                case SystemType.Gas: GasBadValuesThreshold = threshods; break;
                case SystemType.Heat: HeatBadValuesThreshold = threshods; break;
                case SystemType.HotWater: HotWaterBadValuesThreshold = threshods; break;
                case SystemType.Sewage: SewageBadValuesThreshold = threshods; break;
                case SystemType.Steam: SteamBadValuesThreshold = threshods; break;
                case SystemType.Control: ControlBadValuesThreshold = threshods; break;
                default: throw new ArgumentOutOfRangeException(nameof(systemType));
            }
        }
    }
}
