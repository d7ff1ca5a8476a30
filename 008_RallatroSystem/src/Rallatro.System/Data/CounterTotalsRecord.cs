/*
 * Carries a date, two double values and an IsTrustedValue flag. Only code in this assembly can
 * construct it, and it must supply the date.
 */
using System;

namespace Rallatro.Data
{
    public class CounterTotalsRecord
    {
        public DateTime Date { get;set; }

        public double Value1 { get; set; }

        public double Value2 { get; set; }

        public bool IsTrustedValue { get; set; }

        internal CounterTotalsRecord(DateTime date)
        {
            Date = date;
        }
    }
}
