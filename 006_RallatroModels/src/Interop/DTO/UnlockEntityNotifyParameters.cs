/*
 * Unlock notification that carries only the locker session's login and IP address.
 */
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class UnlockEntityNotifyParameters
    {
        public LockerSessionDescription LockerSession { get; set; }
    }
}
