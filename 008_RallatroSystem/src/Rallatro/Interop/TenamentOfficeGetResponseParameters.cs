/*
 * Wraps an array of RoomObject records in a single response object.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class TenantOfficeGetResponseParameters
    {
        public RoomObject[] Rooms;
    }
}
