using Rallatro.Data;

namespace Rallatro.Interop
{
    public class PollArchiveRequestParameters : PollMeasurePointRequestParameters
    {
        public DeviceDataType[] RequestedDataTypes { get; set; } = new DeviceDataType[]
        {
            DeviceDataType.PowerP,
            DeviceDataType.PowerN,
            DeviceDataType.HalfHourPowerP,
            DeviceDataType.HalfHourPowerN,
        };

        public bool AbsentDataOnly { get; set; }

        public ManualPollAdditionalParameters Additional { get; set; }
    }
}
