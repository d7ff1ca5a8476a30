/*
 * Holds settings for a GSM modem on a serial device (name, baud rate, flow control, model) and for
 * voice calls through a SIP server. The SIP part covers the login, a limit on concurrent calls and
 * the response codes taken as success.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Models.Annotations;
using Rallatro.Poll;

namespace Rallatro.Models
{
    [DocIgnore]
    public class SystemParametersGsmModem
    {
        public bool GsmModemEnabled { get; set; }

        public string GsmModemDeviceName { get; set; }

        public int GsmModemBaudRate { get; set; }

        public FlowControl GsmModemFlowControl { get; set; }

        public ModemModel GsmModemModelId { get; set; }

        public bool UseSipForVoiceCalls { get; set; }

        public string SipServerAddress { get; set; }

        public string SipFromDomain { get; set; }

        public string SipLogin { get; set; }

        public string SipPassword { get; set; }

        /// <summary>
        /// Validation accepts 1 to 50 concurrent calls; the initializer sets 1, so a new object
        /// already passes the range check.
        /// </summary>
        [Range(1, 50)]
        public int SipConcurrentCalls { get; set; } = 1;

        /// <summary>
        /// Kept as an int array next to a string property of the same name with the suffix
        /// Serialized.
        /// </summary>
        public int[] SipSuccessCodes { get; set; }

        public string SipSuccessCodesSerialized { get; set; }

        public bool RebootModemOnError { get; set; }

        public bool UseObsoleteGprsCall { get; set; }
    }
}
