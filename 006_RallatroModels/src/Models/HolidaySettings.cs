/*
 * Holds the weekly days off and a flag for using a holiday calendar; GetDefault builds the usual
 * setup.
 */
using System;

namespace Rallatro.Models
{
    public class HolidaySettings
    {
        public DayOfWeek[] Holidays { get; set; }

        public bool UseHolidayCalendar { get; set; }

        /// <summary>
        /// Returns Saturday and Sunday as days off, with the holiday calendar on.
        /// </summary>
        public static HolidaySettings GetDefault()
        {
            HolidaySettings result = new HolidaySettings();

            result.Holidays = new[] { DayOfWeek.Saturday, DayOfWeek.Sunday };
            result.UseHolidayCalendar = true;

            return result;
        }
    }
}
