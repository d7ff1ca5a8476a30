/*
 * Holds the connection settings handed to a poll start: timeout, dial prefix and number, port
 * speed, parity, stop and data bits, flow control, internet host and 16-bit port, GPRS client, the
 * communication device with its port settings, and the retry policy.
 */
using System;
using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Poll;
using Equipment = Rallatro.Models.Equipment;

namespace Rallatro.Interop
{
    public class PollStartConnectionParams
    {
        public int ConnectionTimeout { get; set; }
        public string PollPortDialPrefix { get; set; }
        public string DialNumber { get; set; }
        public bool ImitateModem { get; set; }
        public int PortSpeed { get; set; }
        public byte Protocol { get; set; }
        public FlowControl FlowControl { get; set; }
        public Guid GprsClientId { get; set; }
        public string InternetHost { get; set; }
        public UInt16 InternetPort { get; set; }
        public Equipment CommDevice { get; set; }
        public ControllerFeatures CommDeviceFeatures { get; set; }
        public int? CommDevicePortId { get; set; }
        public int? CommDevicePortSettingsId { get; set; }
        public string CommDevicePortSettingsTitle { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public DataBits DataBits { get; set; }
        /// <summary>
        /// Uses RetrySettings, whose defaults are one attempt with a 60-second delay.
        /// </summary>
        public RetrySettings ConnectRetry { get; set; }
    }
}
