/*
 * Remote console poll request that adds a device id to the base poll parameters.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PollRemoteConsoleRequestParameters : BasePollRequestParameters
    {
        public int DeviceId;
    }
}
