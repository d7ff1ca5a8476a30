using Rallatro.Serialization;
using Rallatro.Core;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SystemParametersPoll
    {
        public bool TimeCorrectionEnabled;
        /// <summary>
        /// 60 s is well under MaxTimeDiff, which is 2 * 60 * 60 = 7200 s.
        /// </summary>
        public int TimeCorrectionThreshold = 60; // сек.

		public bool IgnoreNotAllDataReadError;

        public bool AutoPollEnabled = true;

        /// <summary>
        /// Gets or sets the log message shuting threshold.
        /// </summary>
        public byte LogLevel = 4;

        /// <summary>
        /// Gets or sets the maximum task duration time.
        /// </summary>
        public byte MaxDuration = 20; // мин.

        /// <summary>
        /// Gets or sets the maximum deviation time between
        /// server and device for sanctioned limits.
        /// </summary>
        public int MaxTimeDiff = 2 * 60 * 60; // сек. (2 часа)

        /// <summary>
        /// Gets or sets the number of attempts of request and response to device.
        /// </summary>
        public byte DeviceRequestRetryCount = 15;

        /// <summary>
        /// Gets or sets the maximum error number before disabling poll port.
        /// </summary>
        public byte PortBlockErrorCount = 10;

        /// <summary>
        /// Gets or sets the disable poll port timeout.
        /// </summary>
        public byte PortBlockTimeout = 30; // мин.
    }
}
