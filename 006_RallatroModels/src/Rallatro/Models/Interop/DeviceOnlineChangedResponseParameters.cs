/*
 * Reply to an online-state change: whether the device was found, its client identifier and
 * equipment.
 */
using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class DeviceOnlineChangedResponseParameters
    {
        public bool Found { get; set; }
        public Guid GprsClientId { get; set; }
        public Equipment Equipment { get; set; }
    }
}
