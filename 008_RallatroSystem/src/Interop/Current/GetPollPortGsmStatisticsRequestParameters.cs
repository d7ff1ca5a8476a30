/*
 * Serializable request for the GSM call statistics of one poll port over a date range.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetPollPortGsmStatisticsRequestParameters
    {
        public int PollPortId;
        public DateTime StartDate;
        public DateTime EndDate;
    }
}
