/*
 * Reports a device going online or offline, with its connection identifiers and a detail object
 * for each state; no code here ties either object to IsOnline.
 */
using System;

namespace Rallatro.Interop
{
    public class DeviceOnlineChangedRequestParameters
    {
        public bool IsOnline { get; set; }
        public Guid GprsClientId { get; set; }
        public string GprsIdentifier { get; set; }
        public int PollPortId { get; set; }

        // Online
        public DeviceOnlineRequestParameters OnlineParameters { get; set; }

        // Offline
        public DeviceOfflineRequestParameters OfflineParameters { get; set; }
    }
}
