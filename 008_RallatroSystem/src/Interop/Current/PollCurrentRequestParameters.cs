/*
 * Current-data poll request that adds a device id and an instant interval to the base poll
 * parameters.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PollCurrentRequestParameters : BasePollRequestParameters
    {
        public int DeviceId;
        public int PollInstantInterval;
    }
}
