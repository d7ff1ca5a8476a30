using Rallatro.Core;
using Rallatro.Interop;
using Rallatro.Serialization.Extensions;

namespace Rallatro.Poll
{
    /// <summary>
    /// Содержит суммарную статистику по GSM-вызовам за сегодня, вчера, текущий и прошлый месяцы для порта опроса.
    /// </summary>
    /// <seealso cref="PollPortManager.GetGsmSummaryStatisticsAsync()"/>
    public sealed class PollPortGsmSummaryStatistics
    {
        /// <summary>
        /// Возвращает порт опроса, для которого получена статистика по GSM-вызовам.
        /// </summary>
        public PollPort Port { get; private set; }

        /// <summary>
        /// Возвращает суммарное кол-во вызовов порта опроса за сегодня.
        /// </summary>
        public int TodayCallCount { get; private set; }

        /// <summary>
        /// Возвращает суммарную продолжительность вызовов порта опроса за сегодня, в минутах.
        /// </summary>
        public int TodayCallsDuration { get; private set; }

        /// <summary>
        /// Возвращает суммарный объем трафика порта опроса за сегодня, в байтах.
        /// </summary>
        public long TodayTraffic { get; private set; }

        /// <summary>
        /// Возвращает суммарное кол-во вызовов порта опроса за вчера.
        /// </summary>
        public int YesterdayCallCount { get; private set; }

        /// <summary>
        /// Возвращает суммарную продолжительность вызовов порта опроса за вчера, в минутах.
        /// </summary>
        public int YesterdayCallsDuration { get; private set; }

        /// <summary>
        /// Возвращает суммарный объем трафика порта опроса за вчера, в байтах.
        /// </summary>
        public long YesterdayTraffic { get; private set; }

        /// <summary>
        /// Возвращает суммарное кол-во вызовов порта опроса за текущий месяц.
        /// </summary>
        public int ThisMonthCallCount { get; private set; }

        /// <summary>
        /// Возвращает суммарную продолжительность вызовов порта опроса за текущий месяц, в минутах.
        /// </summary>
        public int ThisMonthCallsDuration { get; private set; }

        /// <summary>
        /// Возвращает суммарный объем трафика порта опроса за текущий месяц, в байтах.
        /// </summary>
        public long ThisMonthTraffic { get; private set; }

        /// <summary>
        /// Возвращает суммарное кол-во вызовов порта опроса за предыдущий месяц.
        /// </summary>
        public int PrevMonthCallCount { get; private set; }

        /// <summary>
        /// Возвращает суммарную продолжительность вызовов порта опроса за предыдущий месяц, в минутах.
        /// </summary>
        public int PrevMonthCallsDuration { get; private set; }

        /// <summary>
        /// Возвращает суммарный объем трафика порта опроса за предыдущий месяц, в байтах.
        /// </summary>
        public long PrevMonthTraffic { get; private set; }

        /// <summary>
        /// Возвращает уровень сигнала при последнем вызове порта опроса.
        /// </summary>
        public byte? LastSignalLevel { get; private set; }

        /// <summary>
        /// Durations are expected in whole minutes, because the manager divides the seconds by 60
        /// before calling. Traffic values are passed through unchanged, in bytes.
        /// </summary>
        internal PollPortGsmSummaryStatistics(PollPort port,
            int todayCallCount, int todayCallsDuration, long todayTraffic,
            int yesterdayCallCount, int yesterdayCallsDuration, long yesterdayTraffic,
            int thisMonthCallCount, int thisMonthCallsDuration, long thisMonthTraffic,
            int prevMonthCallCount, int prevMonthCallsDuration, long prevMonthTraffic, float? lastSignalLevel)
        {
            this.Port = port;
            this.TodayCallCount = todayCallCount;
            this.TodayCallsDuration = todayCallsDuration;
            this.TodayTraffic = todayTraffic;
            this.YesterdayCallCount = yesterdayCallCount;
            this.YesterdayCallsDuration = yesterdayCallsDuration;
            this.YesterdayTraffic = yesterdayTraffic;
            this.ThisMonthCallCount = thisMonthCallCount;
            this.ThisMonthCallsDuration = thisMonthCallsDuration;
            this.ThisMonthTraffic = thisMonthTraffic;
            this.PrevMonthCallCount = prevMonthCallCount;
            this.PrevMonthCallsDuration = prevMonthCallsDuration;
            this.PrevMonthTraffic = prevMonthTraffic;
            // The float level is truncated to a byte, so 57.8 becomes 57. A null level leaves
            // LastSignalLevel null.
            if (lastSignalLevel.HasValue)
                this.LastSignalLevel = (byte)lastSignalLevel.Value;
        }
    }
}
