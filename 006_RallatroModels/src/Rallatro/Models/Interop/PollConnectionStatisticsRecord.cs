/*
 * Holds the traffic and call-duration totals for one poll connection over four periods: today,
 * yesterday, this month and the previous month. It also lists the linked measure points. Traffic
 * is split into received and sent, while call duration has one value per period.
 */
using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class PollConnectionStatisticsRecord
    {
        public ICollection<MeasurePointShortView> MeasurePoints { get; set; }
        public int PollConnectionId { get; set; }
        public long TodayReceivedTraffic { get; set; }
        public long TodaySentTraffic { get; set; }
        public long YesterdayReceivedTraffic { get; set; }
        public long YesterdaySentTraffic { get; set; }
        public long ThisMonthReceivedTraffic { get; set; }
        public long ThisMonthSentTraffic { get; set; }
        public long PrevMonthReceivedTraffic { get; set; }
        public long PrevMonthSentTraffic { get; set; }
        public long TodayCallDuration { get; set; }
        public long YesterdayCallDuration { get; set; }
        public long ThisMonthCallDuration { get; set; }
        public long PrevMonthCallDuration { get; set; }
    }
}
