using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Сводная статистика подсистемы опроса за день
    /// </summary>
    public class PollPortStatistics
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
        /// Дата
        /// </summary>
        public DateTime Date
        {
            get;
            set;
        }

        /// <summary>
        /// Кол-во сеансов
        /// </summary>
        public int CallCount
        {
            // For the average session length, divide TotalCallsDuration by CallCount and guard
            // against zero. For example, 3 sessions totalling 180 s average 60 s.
            get;
            set;
        }

        /// <summary>
        /// Общая длительность сеансов, с.
        /// </summary>
        public int TotalCallsDuration 
        {
            get;
            set;
        }

        /// <summary>
        /// Передано и получено, байт
        /// </summary>
        public long Traffic 
        {
            // Both directions are summed in a long, so daily totals above the int range still fit.
            get;
            set;
        }
    }
}
