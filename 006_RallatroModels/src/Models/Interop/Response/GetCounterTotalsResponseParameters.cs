/*
 * Shapes for counter totals and consumption summaries. Each reporting month pairs an optional
 * start and end reading. Each reading holds a date, two channel values and a trust flag. The
 * summary maps dates to consumption records by month and by day, with an optional footer record.
 */
#nullable enable
using System.Collections.Generic;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Interop {
    public class CounterReportingMonthTotals {
        public CounterTotalsRecordObject? StartTotals { get; set; }
        public CounterTotalsRecordObject? EndTotals { get; set; }
    }

    public class CounterTotalsRecordObject {
        public System.DateTime Date { get; set; }
        public double Value1 { get; set; }
        public double Value2 { get; set; }
        public bool IsTrustedValue { get; set; }
    }

    public class ConsumptionSummaryResponse {
        public Dictionary<System.DateTime, MeasurePointDataConsumptionRecord>? Month { get; set; }
        public Dictionary<System.DateTime, MeasurePointDataConsumptionRecord>? Day { get; set; }
        public MeasurePointDataConsumptionRecord? Footer { get; set; }
    }

    public class GetCounterTotalsResponseParameters {
        public ICollection<CounterReportingMonthTotals> Totals { get; set; } = null!;
    }
}
