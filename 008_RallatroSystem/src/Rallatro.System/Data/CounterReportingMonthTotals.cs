/*
 * Holds a start and an end counter totals record; only this assembly can set them.
 */
namespace Rallatro.Data
{
    public class CounterReportingMonthTotals
    {
        public CounterTotalsRecord StartTotals { get;internal set; }

        public CounterTotalsRecord EndTotals { get; internal set; }

        internal CounterReportingMonthTotals()
        {
        }
    }
}
