/*
 * Serializable request that assigns a list of measure points to a poll task.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SetPollTaskMeasurePointRequestParameters
    {
        public int TaskId;
        public Int32[] MeasurePointList;
    }
}
