/*
 * Event data that pairs a measure point identifier with one consumption record. Both are fixed at
 * construction, which only this assembly can perform.
 */
using System;

namespace Rallatro.Data
{
    public class MeasurePointConsumptionEventArgs : EventArgs
    {
        public int MeasurePointId { get; private set; }

        public MeasurePointConsumptionRecord Consumption { get; private set; }

        internal MeasurePointConsumptionEventArgs(int measurePointId, MeasurePointConsumptionRecord consumption)
        {
            MeasurePointId = measurePointId;
            Consumption = consumption;
        }
    }
}
