/*
 * Serializable request that sets a node's heating season flag, switching at a given date and time.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SetNodeHeatingSeasonRequestParameters
    {
        public int NodeId;
        public bool IsHeatingSeason;
        public DateTime SwitchDateTime;
    }
}
