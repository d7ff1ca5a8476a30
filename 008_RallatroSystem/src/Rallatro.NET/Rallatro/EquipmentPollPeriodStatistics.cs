using Rallatro.Poll;

namespace Rallatro.Core
{
    /// <summary>
    /// Агрегированная статистика опроса оборудования за период
    /// </summary>
    public class EquipmentPollPeriodStatistics
    {
        /// <summary>
        /// Возвращает количество сеансов опроса
        /// </summary>
        public int SessionCount { get; internal set; }

        /// <summary>
        /// Возвращает среднее количество ошибок за сеанс
        /// </summary>
        public int AverageSessionErrorCount { get; internal set; }

        /// <summary>
        /// Возвращает наиболее часто встречающуюся ошибку опроса
        /// </summary>
        public PollError MostFrequentError { get; internal set; }

        /// <summary>
        /// Возвращает процент ошибок опроса
        /// </summary>
        public double PollErrorPercentage { get; internal set; }
    }
}
