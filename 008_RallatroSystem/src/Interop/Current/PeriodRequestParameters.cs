/*
 * Serializable request that carries the start and end dates of a period.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PeriodRequestParameters
    {
        public DateTime StartDate;
        public DateTime EndDate;
    }
}
