namespace Rallatro.Models
{
    /// <summary>
    /// Сводная статистика подсистемы опроса
    /// </summary>
    public class PollPortSummaryStatistics
    {
        /// <summary>
        /// Идентификатор подсистемы опроса
        /// </summary>
        public int PollPortId
        {
            get;
            set;
        }

        /// <summary>
        /// Кол-во сеансов за сегодня
        /// </summary>
        public int TodayCallCount
        {
            // Each of the four periods uses the same pattern: session count as int, total duration
            // in seconds as int, and traffic in bytes as long.
            get;
            set;
        }

        /// <summary>
        /// Общая длительность сеансов за сегодня, с.
        /// </summary>
        public int TodayCallsDuration
        {
            // Averages need a zero guard, since a period may have 0 sessions. For example, 4
            // sessions totalling 240 s average 60 s.
            get;
            set;
        }

        /// <summary>
        /// Передано и получено за сегодня, байт
        /// </summary>
        public long TodayTraffic
        {
            get;
            set;
        }

        /// <summary>
        /// Кол-во сеансов за вчера
        /// </summary>
        public int YesterdayCallCount
        {
            get;
            set;
        }

        /// <summary>
        /// Общая длительность сеансов за вчерашний день, с.
        /// </summary>
        public int YesterdayCallsDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Передано и получено за вчерашний день, байт
        /// </summary>
        public long YesterdayTraffic
        {
            get;
            set;
        }

        /// <summary>
        /// Кол-во сеансов за текущий месяц
        /// </summary>
        public int ThisMonthCallCount
        {
            get;
            set;
        }

        /// <summary>
        /// Общая длительность сеансов за текущий месяц, с.
        /// </summary>
        public int ThisMonthCallsDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Передано и получено за текущий месяц, байт
        /// </summary>
        public long ThisMonthTraffic
        {
            get;
            set;
        }

        /// <summary>
        /// Кол-во сеансов за предыдущий месяц
        /// </summary>
        public int PrevMonthCallCount
        {
            get;
            set;
        }

        /// <summary>
        /// Общая длительность сеансов за предыдущий месяц, с.
        /// </summary>
        public int PrevMonthCallsDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Передано и получено за предыдущий месяц, байт
        /// </summary>
        public long PrevMonthTraffic
        {
            get;
            set;
        }

        /// <summary>
        /// Последний уровень сигнала
        /// </summary>
        public float? LastSignalLevel
        {
            // Null when no signal level is known.
            get;
            set;
        }
    }
}
