/*
 * Pairs a measure point identifier with its array of monthly contract consumption records.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class MeasurePointContractConsumption
    {
        public Int32 MeasurePointId;

        public MonthContractConsumptionObject[] ContractConsumption;
    }
}
