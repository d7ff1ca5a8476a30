/*
 * Tests whether two daily tariff periods overlap, treating a period whose Start is later than its
 * End as wrapping past midnight. CheckIntersect first catches shared endpoints, then asks
 * GetTimeSpanIntersect for the overlap length.
 */
using System;

namespace Rallatro.Models
{
    /// <summary>
    ///  Период суток
    /// </summary>
    public class TariffPeriod
    {
        /// <summary>
        /// Проверяет, пересекается ли с интервалом
        /// </summary>
        /// <param name="period">Время</param>
        public bool CheckIntersect(TariffPeriod period)
        {
            if (period == null)
            {
                return false;
            }

            // Touching endpoints count as an intersection even though the measured overlap would
            // be zero, e.g. 08:00–12:00 and 12:00–18:00.
            if (this.Start == period.Start || this.End == period.End || this.Start == period.End ||
                this.End == period.Start)
            {
                return true;
            }

            return GetTimeSpanIntersect(this, period.Start, period.End).Ticks > 0;
        }

        private static TimeSpan GetTimeSpanIntersect(TariffPeriod input, TimeSpan start, TimeSpan end)
        {
            // A wrapping input such as 22:00–06:00 is split into 22:00–24:00 and 00:00–06:00, and
            // the two overlaps are summed. Against 05:00–23:00 this gives 1h + 1h = 2h.
            if (input.Start > input.End)
            {
                TimeSpan t1 = GetTimeSpanIntersect(new TariffPeriod {Start = input.Start, End = TimeSpan.FromHours(24)}, start, end);
                TimeSpan t2 = GetTimeSpanIntersect(new TariffPeriod {Start = TimeSpan.FromHours(0), End = input.End}, start, end);
                return t1 + t2;
            }

            // A wrapping query range is split the same way, so both sides end up as same-day
            // pieces.
            if (start > end)
            {
                return GetTimeSpanIntersect(input, new TimeSpan(0), end) + GetTimeSpanIntersect(input, start, TimeSpan.FromHours(24));
            }

            // Disjoint pieces give zero. Touching pieces pass this test, but the subtraction below
            // then yields zero.
            if (input.End < start || input.Start > end)
            {
                return new TimeSpan(0);
            }

            TimeSpan timeStart = input.Start < start ? start : input.Start;
            TimeSpan timeEnd = input.End > end ? end : input.End;
            // The overlap runs from the later start to the earlier end, e.g. 09:00–17:00 against
            // 12:00–20:00 gives 5 hours.
            return timeEnd - timeStart;
        }

        /// <summary>
        /// Начало
        /// </summary>
        public TimeSpan Start { get; set; }

        /// <summary>
        /// Конец
        /// </summary>
        public TimeSpan End { get; set; }
    }
}
