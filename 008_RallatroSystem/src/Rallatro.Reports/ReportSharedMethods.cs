using System;
using System.Linq;

using Rallatro.Data;
using Rallatro.Utils;

namespace Rallatro.Reports
{
    /// <summary>
    /// Builds report file names from the report's name pattern, and works out period dates relative
    /// to the moment of the call.
    /// </summary>
    internal static class ReportSharedMethods
    {
        /// <summary>
        /// Код формата даты месячных данных для подстановки в имя файла.
        /// </summary>
        public static string MonthDataDateFormat = "dd.MM.yyyy";
        /// <summary>
        /// Код формата даты суточных данных для подстановки в имя файла.
        /// </summary>
        public static string DayDataDateFormat = "dd.MM.yy";
        /// <summary>
        /// Код формата даты часовых данных для подстановки в имя файла.
        /// </summary>
        public static string HourDataDateFormat = "dd.MM.yy HH mm";

        /// <summary>
        /// Рассчитать фактическую дату на основе кода формата макроса данных и параметров начала и конца периода для кода отчета.
        /// </summary>
        /// <param name="day">День для месячного интервала или час для суточного интервала.</param>
        /// <param name="monthType">Тип месяца - текущий или прошлый.</param>
        internal static DateTime CalcPeriodDateForReport(byte day, ReportPeriodMonthDay monthType)
        {
            // Any day from 1 to 31 is accepted for every month. Days past the end of the month are
            // clamped further down instead of being rejected.
            if (day == 0 || day > 31)
                throw new ArgumentOutOfRangeException("day", day, "День задан неверно.");

            // Based on local DateTime.Today, so the same report produces different dates on
            // different days.
            DateTime dateTime = DateTime.Today;
            int year, month;

            if (monthType == ReportPeriodMonthDay.Previous)
            {
                // Only the year and month of the shifted date are kept, so the day-of-month
                // adjustment made by AddMonths does not matter. From January this gives December
                // of the previous year.
                DateTime dt = dateTime.AddMonths(-1);
                year = dt.Year;
                month = dt.Month;
            }
            else if (monthType == ReportPeriodMonthDay.Current)
            {
                year = dateTime.Year;
                month = dateTime.Month;
            }
            else
            {
                throw new ArgumentOutOfRangeException("monthType", monthType, "Месяц задан неверно.");
            }

            // For example, day 31 in a 30-day month gives 30, and in February of a non-leap year
            // it gives 28.
            int dayOfDate = Math.Min((int)day, DateTime.DaysInMonth(year, month));
            return new DateTime(year, month, dayOfDate);
        }

        /// <summary>
        /// Рассчитать фактическую дату и время для кода отчета в суточном периоде для кода формата макроса данных и параметров начала и конца периода.
        /// </summary>
        /// <param name="hour">Час для суточного интервала.</param>
        /// <param name="dayType">Тип дня - текущий или прошлый.</param>
        internal static DateTime CalcPeriodDateTimeForEverydayReport(byte hour, ReportPeriodMonthDay dayType)
        {
            // A byte is never negative, so the valid range is 0 to 23.
            if (hour > 23)
                throw new ArgumentOutOfRangeException("hour", hour, "Час задан неверно.");

            DateTime dateTime = DateTime.Today;
            int year, month, day;

            if (dayType == ReportPeriodMonthDay.Previous)
            {
                // AddDays takes care of month and year boundaries. On the first of a month this
                // yields the last day of the previous month.
                DateTime dt = dateTime.AddDays(-1);
                year = dt.Year;
                month = dt.Month;
                day = dt.Day;
            }
            else if (dayType == ReportPeriodMonthDay.Current)
            {
                year = dateTime.Year;
                month = dateTime.Month;
                day = dateTime.Day;
            }
            else
            {
                throw new ArgumentOutOfRangeException("dayType", dayType, "День задан неверно.");
            }

            // Minutes and seconds are always zero.
            return new DateTime(year, month, day, (int)hour, 0, 0);
        }

        /// <summary>
        /// Вычислить имя файла для сохранения отчета на основе формата имени файла и шаблона.
        /// </summary>
        /// <param name="report">Запись отчета.</param>
        /// <param name="templateTitle">Наименование отчета.</param>
        internal static string GetFileName(Report report, string templateTitle)
        {
            // An empty or all-blank pattern returns the report title unchanged, and no wildcard
            // substitution takes place.
            string fileName = report.FileNameFormat.Trim();
            if (string.IsNullOrEmpty(fileName))
                return report.Title;

            // The title, template and data type are substituted first. Any "<StartDate>" or
            // "<EndDate>" text inside them is therefore replaced by the date steps that follow.
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.Report), report.Title);
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.Template), templateTitle);
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.DataType), EnumUtils.GetDescription(report.DataType));

            string dateFormat = GetDataDateFormat(report.DataType);

            DateTime startDate = DateTime.Today;
            // Every period type other than Monthly is treated as daily. The stored start value is
            // then read as an hour, and an hour above 23 throws.
            if ((int)report.PeriodType == (int)ReportPeriodType.Monthly)
                startDate = CalcPeriodDateForReport(report.PeriodStartDayOrHour, report.PeriodStartMonthOrDay);
            else
                startDate = CalcPeriodDateTimeForEverydayReport(report.PeriodStartDayOrHour, report.PeriodStartMonthOrDay);

            // dateFormat is a composite pattern such as "{0:dd.MM.yy}". The hourly pattern
            // separates hour and minute with a space because a colon is not valid in a Windows
            // file name.
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.StartDate), string.Format(dateFormat, startDate));

            DateTime endDate = DateTime.Today;
            if ((int)report.PeriodType == (int)ReportPeriodType.Monthly)
                endDate = CalcPeriodDateForReport(report.PeriodEndDayOrHour, report.PeriodEndMonthOrDay);
            else
                endDate = CalcPeriodDateTimeForEverydayReport(report.PeriodEndDayOrHour, report.PeriodEndMonthOrDay);

            fileName = fileName.Replace(GetWildcardTitle(Wildcard.EndDate), string.Format(dateFormat, endDate));

            return fileName;
        }

        /// <summary>
        /// Вычислить имя файла для сохранения отчета на основе формата имени файла и шаблона.
        /// </summary>
        /// <param name="report">Запись отчета.</param>
        /// <param name="templateTitle">Наименование отчета.</param>
        /// <param name="nodeTitle">Наименование объекта.</param>
        /// <param name="measurePointTitle">Наименование точки учета.</param>
        /// <param name="roomTitle">Наименование помещения.</param>
        /// <param name="nodeAddress">Адрес объекта.</param>
        internal static string GetFileName(Report report, string templateTitle, string nodeTitle, string measurePointTitle, string roomTitle, string nodeAddress)
        {
            // When the pattern is empty the name falls back in this order: node and point, then
            // node and room, then node alone, then the report title.
            string fileName = report.FileNameFormat.Trim();
            if (string.IsNullOrEmpty(fileName))
            {
                if (!string.IsNullOrEmpty(nodeTitle) && !string.IsNullOrEmpty(measurePointTitle))
                    return nodeTitle + " - " + measurePointTitle;

                if (!string.IsNullOrEmpty(nodeTitle) && !string.IsNullOrEmpty(roomTitle))
                    return nodeTitle + " - " + roomTitle;

                if (!string.IsNullOrEmpty(nodeTitle))
                    return nodeTitle;

                return report.Title;
            }

            // The shared wildcards are resolved first by the other overload, and the object
            // wildcards are replaced afterwards. A null title passed to String.Replace removes the
            // wildcard from the name.
            fileName = GetFileName(report, templateTitle);
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.Node), nodeTitle);
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.Address), nodeAddress);
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.MeasurePoint), measurePointTitle);
            fileName = fileName.Replace(GetWildcardTitle(Wildcard.Room), roomTitle);

            return fileName;
        }

        /// <summary>
        /// Вычислить строковое значение для трансформации в имя файла.
        /// </summary>
        /// <param name="wildcard">Элемент шаблона имени файла.</param>
        internal static string GetWildcardTitle(Wildcard wildcard)
        {
            // The array is indexed by the enum's numeric value, so its order must follow the
            // Wildcard members exactly. A new member needs its text added at the matching
            // position.
            string[] titles = {"", "<Node>", "<MeasurePoint>", "<Room>", "<Address>", "<StartDate>", "<EndDate>", "<DataType>", "<Report>", "<Template>"};

            return titles[(int)wildcard];
        }

        /// <summary>
        /// Вычислить строковый формат даты в сответствии с типом измерительных каналов отчета для трансформации в имя файла.
        /// </summary>
        /// <param name="dataType">Тип измерительных каналов отчета.</param>
        internal static string GetDataDateFormat(DeviceDataType dataType)
        {
            if (dataType == DeviceDataType.Hour)
                return "{0:" + HourDataDateFormat + "}";

            if (dataType == DeviceDataType.Day)
                return "{0:" + DayDataDateFormat + "}";

            if (dataType == DeviceDataType.Month)
                return "{0:" + MonthDataDateFormat + "}";

            // Any data type other than hour, day or month uses full date and time, seconds
            // included.
            return "{0:dd.MM.yyyy HH mm ss}";
        }
    }
}
