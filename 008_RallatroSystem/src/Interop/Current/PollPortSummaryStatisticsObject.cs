/*
 * Serializable call counts and call duration totals for one poll port over four periods: today,
 * yesterday, this month and the previous month.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PollPortSummaryStatisticsObject
    {
        public int PollPortId;
        public int TodayCallCount;
        public int TodayCallsDuration;
        public int YesterdayCallCount;
        public int YesterdayCallsDuration;
        public int ThisMonthCallCount;
        public int ThisMonthCallsDuration;
        public int PrevMonthCallCount;
        public int PrevMonthCallsDuration;
    }
}
