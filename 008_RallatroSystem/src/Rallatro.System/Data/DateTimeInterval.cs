using System;

namespace Rallatro.Data
{
    /// <summary>
    ///     Определяет интервал по дате-времени со вторым краем [start, end)
    /// </summary>
    public class DateTimeInterval
    {
        /// <summary>
        ///     Получает или настраивает начало интервала
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        ///     Получает или настраивает конец интервала.
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// Both ends stay DateTime.MinValue until set. Nothing here checks that the start comes
        /// before the end.
        /// </summary>
        public DateTimeInterval()
        {
        }

        public DateTimeInterval(DateTime startDateTime, DateTime endDateTime)
        {
            this.StartDateTime = startDateTime;
            this.EndDateTime = endDateTime;
        }
    }
}
