/*
 * Serializable forced poll request for one measure point. It holds a data mask, the poll interval
 * and an absent-data-only flag, and it does not inherit the base poll request.
 */
using System;

using Rallatro.Utils;
using Rallatro.Serialization;
using Rallatro.Serialization.Soap;
using Rallatro.Data;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PollForcedRequestParameters
    {
        public DeviceDataType RequestedDataMask;

        public DateTime PollStartInterval;
        public DateTime PollEndInterval;

        public bool AbsentDataOnly;

        public int MeasurePointId;
    }
}
