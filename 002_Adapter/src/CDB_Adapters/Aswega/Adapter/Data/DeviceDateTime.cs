/*
 * Carries a device date and time as separate numeric fields and converts between them and
 * DateTime. Year may hold a two-digit or a four-digit value. ToString and ToDateTime pass it
 * through DateUtils.GetYearLongForm, so 15 and 2015 both mean 2015, while ShortYear gives the
 * two-digit form.
 */
using System;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Дата в формате устройства: год в десятичном формате 0-2000/1900,
    /// месяц в формате BCD.
    /// </summary>
    public class DeviceDateTime
    {
        public int Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Second;

        public byte ShortYear { get { return DateUtils.GetYearShortForm(Year); } }

        public DeviceDateTime()
        {
        }

        /// <summary>
        /// Each int is cast to byte without a range check. A month of 13 is stored as is and fails
        /// only later, in ToDateTime.
        /// </summary>
        public DeviceDateTime(int year, int month, int day, int hour, int min, int sec)
        {
            Year = year;
            Month = (byte)month;
            Day = (byte)day;
            Hour = (byte)hour;
            Minute = (byte)min;
            Second = (byte)sec;
        }

        public DeviceDateTime(int year, int month, int day):this(year, month, day, 0, 0, 0)
        {
        }

        public override string ToString()
        {
            return String.Format("{0}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", 
                DateUtils.GetYearLongForm(Year),
                Month,
                Day,
                Hour,
                Minute,
                Second);
        }

        public DateTime ToDateTime()
        {
            try
            {
                // Only an ArgumentException from the DateTime constructor, such as month 0 or 31
                // April, is rewrapped with the device time appended. The Exception that
                // GetYearLongForm throws for a year of 2100 or more passes through unchanged.
                return new DateTime(DateUtils.GetYearLongForm(Year), Month, Day, Hour, Minute, Second);
            }
            catch (ArgumentException ex)
            {
                throw new Exception(ex.Message + " Время по прибору: " + ToString());
            }
        }

        public static DeviceDateTime FromDateTime(DateTime date)
        {
            return FromDateTime(date, true);
        }

        /// <summary>
        /// Преобразует DateTime в DeviceDateTime
        /// </summary>
        /// <param name="date">дата</param>
        /// <param name="longYear">год устройства - короткий или длинный</param>
        public static DeviceDateTime FromDateTime(DateTime date, bool longYear)
        {
            DeviceDateTime devDate = new DeviceDateTime();
            // DateTime.MinValue maps to an all-zero instance, which ToDateTime cannot turn back,
            // because month 0 makes it throw.
            if (date == DateTime.MinValue)
            {
                devDate.Year = 0;
                devDate.Month = 0;
                devDate.Day = 0;
                devDate.Hour = 0;
                devDate.Minute = 0;
                devDate.Second = 0;
            }
            else
            {
                // With longYear the four-digit year is kept, so 2015 stays 2015; without it, 2015
                // becomes 15. In the long form, years from 2100 on throw.
                devDate.Year = longYear ? DateUtils.GetYearLongForm(date.Year) : DateUtils.GetYearShortForm(date.Year);
                devDate.Month = (byte)date.Month;
                devDate.Day = (byte)date.Day;
                devDate.Hour = (byte)date.Hour;
                devDate.Minute = (byte)date.Minute;
                devDate.Second = (byte)date.Second;
            }
            return devDate;
        }

        public static DateTime GetDateTime(int year, int month, int day, int hour, int min, int sec)
        {
            DeviceDateTime devDateTmp = new DeviceDateTime(year, month, day, hour, min, sec);
            return devDateTmp.ToDateTime();
        }
        public static DateTime GetDateTime(int year, int month, int day)
        {
            return GetDateTime(year, month, day, 0, 0, 0);
        }
    }
}
