/*
 * Describes, for each equipment model, how to communicate with the equipment: supported serial
 * port speeds, flow control, parity, stop bits and data bits. It also holds password and network
 * address rules, features and the driver interface.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class EquipmentDataInterface
    {
        /// <summary>
        /// The model id is the primary key, so there is one row per equipment model.
        /// </summary>
        [Key]
        public int EquipmentModelId { get; set; }

        public string PortSettings { get; set; }

        public ComPortSpeed SupportedPortSpeeds { get; set; }

        public FlowControl SupportedFlowControls { get; set; }

        /// <summary>
        /// Validation limits the default password to 128 characters.
        /// </summary>
        [StringLength(128)]
        public string DefaultPassword { get; set; }

        public string PasswordRegEx { get; set; }

        public string PasswordComment { get; set; }

        public string SecondLevelPasswordComment { get; set; }

        public short MaxNetworkSize { get; set; }

        public string NetworkAddressDefault { get; set; }

        public NetworkAddressUsage NetworkAddressUsage { get; set; }

        public string NetworkAddressComment { get; set; }

        public string NetworkAddressRegEx { get; set; }

        /// <summary>
        /// Numeric lower and upper bounds for the network address, kept next to a regex, a default
        /// value and a usage setting.
        /// </summary>
        public int NetworkAddressRangeMin { get; set; }

        public int NetworkAddressRangeMax { get; set; }
        public DataInterfaceFeatures Features { get; set; }

        public EquipmentDriverInterface Driver { get; set; }

        public Parity SupportedParity { get; set; }
        public StopBits SupportedStopBits { get; set; }
        public DataBits SupportedDataBits { get; set; }
    }
}
