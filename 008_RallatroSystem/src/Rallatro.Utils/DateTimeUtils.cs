using System;

namespace Rallatro.Utils
{
   /// <summary>
   /// Содержит методы работы с датой и временем.
   /// </summary>
   public static class DateTimeUtils
   {
      /// <summary>
      /// Обнуляет секунды и миллисекунды в указанной дате и времени.
      /// </summary>
      /// <param name="value">Дата и время.</param>
      /// <returns>Преобразованные дата и время.</returns>
      public static DateTime Normalize (DateTime value)
      {
         // Drops seconds and sub-second ticks; Kind is not carried over, so the result is
         // Unspecified. Example: 10:15:42.7 becomes 10:15:00.
         return new DateTime (value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
      }

      // --------------- Расчетный день ------------ //

      /// <summary>
      /// Возвращает дату и время, представляющее собой расчетную дату, в которую входит указанная дата и время, с учетом расчетного часа.
      /// </summary>
      /// <param name="dateTime">Дата и время.</param>
      /// <param name="reportingHour">Расчетный час (от 0 до 23).</param>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// reportingHour меньше 0 или больше 23.
      /// </exception>
      public static DateTime GetDay (DateTime dateTime, int reportingHour)
      {
         CheckReportingHourValue (reportingHour);

         DateTime reportingDay = dateTime.Date;

         // Hours below 12 start the reporting day at that hour on the same date. Hours of 12 and
         // above start it the evening before and label it with the next date. Example with hour 8:
         // 07:00 on 5 March belongs to 4 March. With hour 20: 21:00 on 5 March belongs to 6 March.
         if (reportingHour < 12)
         {
            if (dateTime.Hour < reportingHour)
            {
               // Рассчитываемая дата лежит в интервале
               // [DateTime.Today.AddDays (-1) + new TimeSpan (reportingHour, 0, 0), DateTime.Today + new TimeSpan (reportingHour - 1, 59, 59)]

               reportingDay = reportingDay.AddDays (-1);
            }
         }
         else
         {
            if (dateTime.Hour >= reportingHour)
            {
               // Рассчитываемая дата лежит в интервале
               // [DateTime.Today + new TimeSpan (reportingHour, 0, 0), DateTime.Today.AddDays (1) + new TimeSpan (reportingHour - 1, 59, 59)]

               reportingDay = reportingDay.AddDays (1);
            }
         }

         // The result is always at midnight.
         return reportingDay;
      }

      // --------------- Расчетный месяц ------------ //

      /// <summary>
      /// Возвращает дату и время, представляющее собой расчетную дату, в которую входит указанная дата и время, с учетом расчетного дня.
      /// </summary>
      /// <param name="dateTime">Дата и время.</param>
      /// <param name="reportingDay">Расчетный день (от 1 до 28).</param>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// reportingDay меньше 1 или больше 28.
      /// </exception>
      public static DateTime GetMonth (DateTime dateTime, int reportingDay)
      {
         CheckReportingDayValue (reportingDay);

         // The result is always the first of the month at midnight.
         DateTime reportingMonth = new DateTime (dateTime.Year, dateTime.Month, 1);

         // The same rule applies per month. Days below 15 start the month on that day of the same
         // month, and days of 15 and above start it in the month before. Example with day 10: 5
         // April falls in March. With day 25: 26 April falls in May.
         if (reportingDay < 15)
         {
            if (dateTime.Day < reportingDay)
            {
               // Рассчитываемый месяц лежит в интервале
               // [new DateTime(dateTime.Year, dateTime.Month, 1).AddMonth(-1) + new TimeSpan (reportingDay - 1, 0, 0), new DateTime(dateTime.Year, dateTime.Month, reportingDay).AddMonth(-1) + new TimeSpan (23, 59, 59)]

               reportingMonth = reportingMonth.AddMonths (-1);
            }
         }
         else
         {
            if (dateTime.Day >= reportingDay)
            {
               // Рассчитываемый месяц лежит в интервале
               // [new DateTime(dateTime.Year, dateTime.Month, 1).AddMonth(1) + new TimeSpan (reportingDay - 1, 0, 0), new DateTime(dateTime.Year, dateTime.Month, reportingDay).AddMonth(1) + new TimeSpan (23, 59, 59)]

               reportingMonth = reportingMonth.AddMonths (1);
            }
         }

         return reportingMonth;
      }

      /// <summary>
      /// Возвращает дату и время, представляющее собой расчетную дату, в которую входит указанная дата и время, с учетом расчетного дня и часа.
      /// </summary>
      /// <param name="dateTime">Дата и время.</param>
      /// <param name="reportingDay">Расчетный день (от 1 до 28).</param>
      /// <param name="reportingHour">Расчетный час (от 0 до 23).</param>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// reportingHour меньше 0 или больше 23.
      /// reportingDay меньше 1 или больше 28.
      /// </exception>
      public static DateTime GetMonth (DateTime dateTime, int reportingDay, int reportingHour)
      {
         // The hour shift comes first, so an evening time can move into the next month. Example
         // with day 25 and hour 20: 24 April 21:00 becomes 25 April, which falls in May.
         return GetMonth (GetDay (dateTime, reportingHour), reportingDay);
      }

      /// <summary>
      /// Возвращает первую точку времени для указанной даты с учетом расчетного часа.
      /// </summary>
      /// <param name="dateTime">Дата и время.</param>
      /// <param name="reportingHour">Расчетный час (от 0 до 23).</param>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// reportingHour меньше 0 или больше 23.
      /// </exception>
      public static DateTime GetFirstTimeMarkForDay (DateTime dateTime, int reportingHour)
      {
         CheckReportingHourValue (reportingHour);

         // Only the date of dateTime is used. Example for 5 March: hour 8 gives 5 March 08:00, and
         // hour 20 gives 4 March 20:00.
         if (reportingHour < 12)
         {
            return new DateTime (dateTime.Year, dateTime.Month, dateTime.Day, reportingHour, 0, 0, 0);
         }
         return new DateTime (dateTime.Year, dateTime.Month, dateTime.Day, reportingHour, 0, 0, 0).AddDays (-1);
      }

      /// <summary>
      /// Возвращает последнюю точку времени для указанной даты с учетом расчетного часа.  
      /// </summary>
      /// <param name="dateTime">Дата и время.</param>
      /// <param name="reportingHour">Расчетный час (от 0 до 23).</param>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// reportingHour меньше 0 или больше 23.
      /// </exception>
      public static DateTime GetLastTimeMarkForDay (DateTime dateTime, int reportingHour)
      {
         CheckReportingHourValue (reportingHour);

         // Returns the start of the last hour, not its final instant. Example for 5 March: hour 8
         // gives 6 March 07:00, hour 20 gives 5 March 19:00, and hour 0 gives 5 March 23:00.
         if (reportingHour < 12)
         {
            DateTime date = dateTime.Date;
            DateTime tomorrow = date.AddDays (1);

            return tomorrow.AddHours (reportingHour - 1);
         }
         return new DateTime (dateTime.Year, dateTime.Month, dateTime.Day, reportingHour, 0, 0, 0).AddHours (-1);
      }

      /// <summary>
      /// Возвращает первую точку времени для указанной даты с учетом расчетного дня.
      /// </summary>
      /// <param name="dateTime">Дата и время.</param>
      /// <param name="reportingDay">Расчетный день (от 1 до 28).</param>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// reportingDay меньше 1 или больше 28.
      /// </exception>
      public static DateTime GetFirstTimeMarkForMonth (DateTime dateTime, int reportingDay)
      {
         CheckReportingDayValue (reportingDay);

         // Only year and month of dateTime are used. Example for April: day 10 gives 10 April, and
         // day 25 gives 25 March.
         if (reportingDay < 15)
         {
            return new DateTime (dateTime.Year, dateTime.Month, reportingDay);
         }
         return new DateTime (dateTime.Year, dateTime.Month, reportingDay).AddMonths (-1);
      }

      /// <summary>
      /// Возвращает последнюю точку времени для указанной даты с учетом расчетного дня.  
      /// </summary>
      /// <param name="dateTime">Дата и время.</param>
      /// <param name="reportingDay">Расчетный день (от 1 до 28).</param>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// reportingDay меньше 1 или больше 28.
      /// </exception>
      public static DateTime GetLastTimeMarkForMonth (DateTime dateTime, int reportingDay)
      {
         CheckReportingDayValue (reportingDay);

         // Returns the last date at midnight. Example for April: day 10 gives 9 May, and day 25
         // gives 24 April.
         if (reportingDay < 15)
         {
            DateTime thisMonth = new DateTime (dateTime.Year, dateTime.Month, reportingDay);
            DateTime nextMonth = thisMonth.AddMonths (1);

            return nextMonth.AddDays (-1);
         }
         return new DateTime (dateTime.Year, dateTime.Month, reportingDay).AddDays (-1);
      }

      static void CheckReportingHourValue (int reportingHour)
      {
         if ((reportingHour < 0) || (reportingHour > 23))
         {
            throw new ArgumentOutOfRangeException ("reportingHour", reportingHour, "Расчетный час задан неверно.");
         }
      }

      /// <summary>
      /// Days are capped at 28, so the reporting day exists in every month, February included.
      /// </summary>
      static void CheckReportingDayValue (int reportingDay)
      {
         if ((reportingDay < 1) || (reportingDay > 28))
         {
            throw new ArgumentOutOfRangeException ("reportingDay", reportingDay, "Расчетный день заданы неверно.");
         }
      }
   }
}
