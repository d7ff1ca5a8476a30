using Rallatro.Data;
using JetBrains.Annotations;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Carries the latest consumption, totals and ratios of one measure point. Every value is fixed
    /// by the internal constructor and cannot be changed by handlers.
    /// </summary>
    public class MeasurePointLastDataChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The measure point's ID.
        /// </summary>
        public int MeasurePointId { get; private set; }

        /// <summary>
        /// Returns consumption broken down by the measurement cycle.
        /// </summary>
        public MeasurePointLastConsumptionRecord Consumption { get; private set; }

        /// <summary>
        /// Returns parameter totals.
        /// </summary>
        public MeasurePointLastTotalsRecord Totals { get; private set; }

        /// <summary>
        /// Returns voltage ratio for residential and industrial type of measure points.
        /// </summary>
        public float VoltageRatio { get; private set; }

        /// <summary>
        /// Returns current ratio for residential and industrial type of measure points.
        /// </summary>
        public float CurrentRatio { get; private set; }

        /// <summary>
        /// Records are stored as passed, without null checks, so handlers should allow for a null
        /// consumption or totals record.
        /// </summary>
        internal MeasurePointLastDataChangedEventArgs(int measurePointId, MeasurePointLastConsumptionRecord consumption,
            MeasurePointLastTotalsRecord totals, float voltageRatio, float currentRatio)
        {
            MeasurePointId = measurePointId;
            Consumption = consumption;
            Totals = totals;
            VoltageRatio = voltageRatio;
            CurrentRatio = currentRatio;
        }
    }
}
