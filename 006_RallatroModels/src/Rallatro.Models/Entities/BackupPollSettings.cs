using System;

namespace Rallatro.Models
{
    public class BackupPollSettings
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор соединения опроса
        /// </summary>
        public int PollConnectionId
        {
            get;
            set;
        }

        /// <summary>
        /// Время в минутах от полуночи, начиная с которого задача на резервный опрос будет запущена
        /// </summary>
        public short StartTime
        {
            // Minutes after midnight, so 90 means 01:30; a short easily holds a day's 1440
            // minutes.
            get;
            set;
        }

        /// <summary>
        /// Дата последнего успешного опроса
        /// </summary>
        public DateTime? LastPollDate
        {
            // Null when no successful poll is recorded.
            get;
            set;
        }


        /// <summary>
        /// Выполнять задачу на резервный опрос при исчерпании всех попыток автоопроса
        /// </summary>
        public bool RunOnAutoPollAttemptsEnded
        {
            get;
            set;
        }
    }
}
