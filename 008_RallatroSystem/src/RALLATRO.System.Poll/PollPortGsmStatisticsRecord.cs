using System;

namespace Rallatro.Poll
{
    /// <summary>
    /// Запись статистики звонков.
    /// </summary>
    public sealed class PollPortGsmStatisticsRecord
    {
        /// <summary>
        /// Дата.
        /// </summary>
        public DateTime Date { get; private set; }

        /// <summary>
        /// Число звонков на дату.
        /// </summary>
        public int CallCount { get; private set; }

        /// <summary>
        /// Суммарная длительность звонков на дату.
        /// </summary>
        public int TotalCallsDuration { get; private set; }

        /// <summary>
        /// Создаёт новый экземпляр класса.
        /// </summary>
        /// <param name="date">Дата.</param>
        /// <param name="callCount">число звонков на дату.</param>
        /// <param name="totalCallsDuration">Суммарная длительность звонков на дату.</param>
        internal PollPortGsmStatisticsRecord(DateTime date, int callCount, int totalCallsDuration)
        {
            // Values are set once by the internal constructor. The setters are private, so code
            // outside the class can only read a record.
            Date = date;
            CallCount = callCount;
            TotalCallsDuration = totalCallsDuration;
        }
    }
}
