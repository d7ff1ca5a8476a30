/*
 * Result of a lock request: its status and the locker session's login and IP address.
 */
using Rallatro.Common;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class LockEntityResponseParameters
    {
        public LockStatus Status { get; set; }
        public LockerSessionDescription LockerSession { get; set; }
    }
}
