using System;
using Rallatro.Core;
using Rallatro.Interop;
using Rallatro.Serialization.Extensions;

namespace Rallatro.Poll
{
    /// <summary>
    /// Содержит информацию статистику по GSM-вызовам порта опроса.
    /// </summary>
    /// <seealso cref="PollPort.GetGsmStatisticsAsync(System.DateTime, System.DateTime)"/>
    public sealed class PollPortGsmStatistics
    {
        /// <summary>
        /// Возвращает статистика по GSM-вызовам для порта опроса, расчитанная для каждого дня запрошенного времени.
        /// </summary>
        public PollPortGsmStatisticsRecord[] DailyStatistics { get; private set; }

        /// <summary>
        /// Возвращает для каждого дня список сеансов связи.
        /// </summary>
        public PollSession[] PollSessions { get; private set; }

        /// <summary>
        /// Both arrays are kept as passed. PollSessions is one flat array in the order the response
        /// lists the sessions; it is not split by day.
        /// </summary>
        internal PollPortGsmStatistics(PollPortGsmStatisticsRecord[] dailyStatistics, PollSession[] pollSessions)
        {
            DailyStatistics = dailyStatistics;
            PollSessions = pollSessions;
        }
    }
}
