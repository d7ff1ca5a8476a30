/*
 * Serializable record of the call count and total call duration for one poll port on one date.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PollPortStatisticsObject
    {
        public int PollPortId;
        public DateTime Date;
        public int CallCount;
        public int TotalCallsDuration;
    }
}
