using System;

namespace Rallatro.Models.Analysis
{
    /// <summary>
    /// Plain data record for one calendar event. No member checks its values, so Summary may be
    /// null and Duration may be zero or negative.
    /// </summary>
    public class EventCalendarRecord
    {
        /// <summary>
        ///     Дата.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        ///     Длительность события.
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        ///     Тип события.
        /// </summary>
        public CalendarEventType Type { get; set; }

        /// <summary>
        ///     Краткое описание.
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        ///     Идентификатор записи.
        /// </summary>
        public int Id { get; set; }
    }
}
