using System;
using System.Text;
using Rallatro.Core;
using Rallatro.Utils;

namespace Rallatro.Models
{
    /// <summary>
    /// Defines the schedule that is used by <see cref="ServerTask"/>.
    /// </summary>
    public class Schedule
    {
        /// <summary>
        /// Gets or sets a boolean value that defines whether the schedule is currently enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the value that defines the type of the frequency used by this schedule.
        /// </summary>
        public FrequencyType FreqType { get; set; } = FrequencyType.EveryDay;

        /// <summary>
        /// Gets or sets the value that defines the interval used by this schedule.
        /// </summary>
        public int FreqInterval { get; set; } = 1;

        /// <summary>
        /// Gets or sets the schedule start time.
        /// </summary>
        public short StartTime { get; set; } = (short)0;

        /// <summary>
        /// Gets or sets the schedule end time.
        /// </summary>
        public short EndTime { get; set; } = 24 * 60 - 1;

        /// <summary>
        /// Gets or sets the retry interval for unsuccessful tasks.
        /// </summary>
        public short RetryInterval { get; set; } = (short)0;

        public override string ToString()
        {
            StringBuilder frequencyString = new StringBuilder(50);

            // A FreqType value not listed below adds no frequency text; only the time range and
            // the retry part are appended.
            switch (FreqType)
            {
                case FrequencyType.EveryDay:
                    if (FreqInterval == 1)
                    {
                        frequencyString.Append("Каждый день");
                    }
                    else
                    {
                        frequencyString.Append(string.Format("Каждый {0} день", FreqInterval));
                    }

                    break;

                case FrequencyType.EveryMonth:
                    frequencyString.Append(string.Format("Раз в месяц {0} числа", FreqInterval));
                    break;

                // For weekly and specific-day schedules, FreqInterval is a bit mask decoded by the
                // helpers below.
                case FrequencyType.EveryWeek:
                    frequencyString.Append("Еженедельно (" + FormatDaysOfWeek(FreqInterval) + ")");
                    break;

                case FrequencyType.SpecificDays:
                    frequencyString.Append("По следующим дням: " + FormatSpecificDays(FreqInterval));
                    break;
            }

            frequencyString.Append(" с " + FormatTime(StartTime) + " по " + FormatTime(EndTime));

            if (RetryInterval != 0)
            {
                frequencyString.Append(" с повтором каждые " + FormatTime(RetryInterval));
            }

            return frequencyString.ToString();
        }

        /// <summary>
        /// Bits 0-30 mark days 1-31 of the month, and bit 31 marks the last day of the month.
        /// Example: 0x80000005 gives "1, 3, Последний день месяца".
        /// </summary>
        private string FormatSpecificDays(int days)
        {
            var str = new StringBuilder(50);

            for (var i = 0; i < 32; i++)
            {
                if ((days & (1 << i)) != 0)
                {
                    if (str.Length != 0)
                        str.Append(", ");

                    if (i == 31)
                        str.Append("Последний день месяца");
                    else
                        str.Append(i + 1);
                }
            }

            return str.ToString();
        }

        /// <summary>
        /// Bit 0 is Monday through bit 6 for Sunday, remapped because DayOfWeek starts with Sunday
        /// = 0. Example: 0x41 gives the Monday and Sunday short names in the current culture.
        /// </summary>
        private string FormatDaysOfWeek(int days)
        {
            var str = new StringBuilder(20);

            for (var i = 0; i < 7; i++)
            {
                if ((days & (1 << i)) != 0)
                {
                    var day = (DayOfWeek)(i == 6 ? 0 : i + 1);

                    if (str.Length != 0)
                        str.Append(", ");

                    str.Append(System.Globalization.DateTimeFormatInfo.CurrentInfo.GetShortestDayName(day));
                }
            }

            return str.ToString();
        }

        /// <summary>
        /// Formats minutes since midnight as hh:mm. Example: 90 gives "01:30", and the default
        /// EndTime 1439 gives "23:59". Values of 1440 or more show hours past 23.
        /// </summary>
        private string FormatTime(int minutes)
        {
            return string.Format("{0:d2}:{1:d2}", (minutes / 60), (minutes % 60));
        }
    }
}
