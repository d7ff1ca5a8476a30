/*
 * Login and IP address of the locker session named in lock messages.
 */
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class LockerSessionDescription
    {
        public string Login { get; set; }
        public string IpAddress { get; set; }
    }
}
