/*
 * Archive poll request for measure points. Unless set otherwise, it asks only for power profile
 * data, and it can be limited to absent data.
 */
using Rallatro.Data;

namespace Rallatro.Interop
{
    public class PollArchiveRequestParameters : PollMeasurePointRequestParameters
    {
        public DeviceDataType[] RequestedDataTypes { get; set; } = new DeviceDataType[]
        {
            DeviceDataType.PowerProfile,
        };

        public bool AbsentDataOnly { get; set; }

        public ManualPollAdditionalParameters Additional { get; set; }
    }
}
