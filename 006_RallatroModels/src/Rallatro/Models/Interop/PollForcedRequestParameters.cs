/*
 * Forced poll request for measure points. Validation requires at least one point, but the default
 * is an empty array, which fails that check.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    public class PollForcedRequestParameters
    {
        [Required, MinLength(1)]
        public int[] MeasurePoints { get; set; } = Array.Empty<int>();

        public bool AbsentDataOnly { get; set; }

        /// <summary>
        /// Defaults to power profile data.
        /// </summary>
        public Data.DeviceDataType RequestedData { get; set; } = Data.DeviceDataType.PowerProfile;

        public string ProgressConnectionId { get; set; }

        public Poll.CommunicationLink? CommLink { get; set; }
    }
}
