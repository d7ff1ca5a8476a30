/*
 * Describes the driver side of one equipment model: status, channel and heat system counts, memory
 * address range, feature and data type flags, totals reset thresholds, and linked cells, protocols
 * and config parameters.
 */
using Rallatro.Core;
using Rallatro.Data;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    public class EquipmentDriverInterface
    {
        /// <summary>
        /// As the key, EquipmentModelId allows one driver description per equipment model.
        /// </summary>
        [Key]
        public int EquipmentModelId { get; set; }
        public string DriverName { get; set; }
        public DriverStatus DriverStatus { get; set; }
        public int ChannelCount { get; set; }
        public byte HeatSystemCount { get; set; }
        public int MinMemoryAddress { get; set; }
        public int MaxMemoryAddress { get; set; }
        public DeviceFeature Features { get; set; }
        public DeviceDataType SupportedDataTypes { get; set; }
        public double TotalsResetThresholdM { get; set; }
        public double TotalsResetThresholdQ { get; set; }
        public ICollection<Cell> Cells { get; set; }
        /// <summary>
        /// Kept out of the database mapping, so after a load Adapters stays null unless code sets
        /// it.
        /// </summary>
        [NotMapped]
        public Adapter [] Adapters { get; set; }
        public ICollection<Protocol> Protocols { get; set; }
        public ICollection<DeviceConfigParam> ConfigParams { get; set; }
    }
}
