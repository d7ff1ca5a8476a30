/*
 * Serializable link between a room and an installed counter, with the install location, an index
 * into a new counter array and two totals values.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class RoomCounter
    {
        public Int32 RoomId;
        public Int32 EquipmentId;
        
        public String InstallLocation;

        public Int32 IndexInNewCounterArray;
        
        public Double totalsValue1;
        public Double totalsValue2;
    }
}
