/*
 * Traffic counters and end reason reported when a device goes offline.
 */
using Rallatro.Poll;

namespace Rallatro.Interop
{
    public class DeviceOfflineRequestParameters
    {
        public uint BytesReceived { get; set; }
        public uint BytesSent { get; set; }
        public GprsSessionEndReason EndReason { get; set; }
    }
}
