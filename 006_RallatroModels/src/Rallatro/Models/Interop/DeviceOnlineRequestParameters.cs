/*
 * Holds the connection and modem details sent when a device comes online: local and remote
 * endpoints as text addresses with 16-bit ports (0 to 65535), the modem model, SIM and signal
 * data, versions, balance and controller clock. Nullable fields may be left unset.
 */
using System;
using Rallatro.Poll;

namespace Rallatro.Interop
{
    public class DeviceOnlineRequestParameters
    {
        public String LocalIpAddress { get; set; }
        public UInt16 LocalPort { get; set; }
        public String RemoteIpAddress { get; set; }
        public UInt16 RemotePort { get; set; }
        public ModemModel ModemTypeId { get; set; }
        public String Imei { get; set; }
        public Byte? ActiveSim { get; set; }
        public Boolean? PinProtectionActive { get; set; }
        public Byte? SignalLevel { get; set; }
        public String FirmwareVersion { get; set; }
        public String HardwareVersion { get; set; }
        public String Iccid { get; set; }
        public float? Balance { get; set; }
        public DateTime? ControllerDateTime { get; set; }
    }
}
