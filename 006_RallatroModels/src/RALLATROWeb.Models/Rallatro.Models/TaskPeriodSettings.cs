/*
 * Period definition for a task. It holds the data type and the period kind, then a start and an
 * end, each given as an integer day or hour plus a month-or-day value, and a count of last days.
 */
using Rallatro.Data;

namespace Rallatro.Models
{
    public class TaskPeriodSettings
    {
        public DeviceDataType DataType { get; set; }
        public TaskPeriod Type { get; set; }
        public int StartDayOrHour { get; set; }
        public TaskPeriodMonthDay StartMonthOrDay { get; set; }
        public int EndDayOrHour { get; set; }
        public TaskPeriodMonthDay EndMonthOrDay { get; set; }
        public int LastDays { get; set; }
    }
}
