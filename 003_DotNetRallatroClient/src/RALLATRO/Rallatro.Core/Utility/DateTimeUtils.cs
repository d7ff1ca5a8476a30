/*
 * Date helpers for metering data whose timestamps fall into DeviceDataType buckets (hour, day,
 * month, current). Normalize, FormatTimeMark and IsValidDateTimeValue truncate or check a
 * timestamp against its bucket, and Increment and GetDifference step and measure in bucket units.
 * GetDay and GetMonth map a moment to its reporting day or month from a reporting hour (0–23) and
 * a reporting day (1–28). The first and last mark methods give that period's bounds, and
 * CalculateTotalsStartEndDataDate chains them into a half-open interval. The Middle constants
 * choose whether a period takes its label from where it starts or from where it ends.
 */
using System;
using System.ComponentModel;
using Rallatro.Data;

namespace Rallatro.Utils
{
	public static class DateTimeUtils
	{
		/// <summary>
		/// Split points: minute 30 within an hour, hour 12 within a day, day 14 within a month.
		/// Each decides which neighbouring period a boundary belongs to.
		/// </summary>
		private const int MiddleHourMinutes = 30;
		public const int MiddleDayHour = 12;
		public const int MiddleMonthDay = 14;

		private const int MinReportingHour = 0;
		private const int MaxReportingHour = 23;
		private const int MinReportingDay = 1;
		/// <summary>
		/// The upper limit of 28 means new DateTime(year, month, reportingDay) is valid in every
		/// month, February included.
		/// </summary>
		private const int MaxReportingDay = 28;

		public static DateTime Min(DateTime val1, DateTime val2)
		{
			// The result is rebuilt from ticks, so its Kind is Unspecified whatever Kind the
			// inputs had.
			return new DateTime(Math.Min(val1.Ticks, val2.Ticks));
		}

		public static DateTime Max(DateTime val1, DateTime val2)
		{
			return new DateTime(Math.Max(val1.Ticks, val2.Ticks));
		}

		/// <summary>
		/// Указывает поддерживает ли заданный тип данных операции инкремента.
		/// </summary>
		/// <param name="dataType">Тип данных DeviceDataType.</param>
		/// <returns>true - если тип данных поддерживает инкремент, false - если нет.</returns>
		public static bool CanIncrement(DeviceDataType dataType)
		{
			// Covers the same three types that Increment accepts, so callers can check first
			// instead of catching the exception Increment throws.
			switch (dataType)
			{
				case DeviceDataType.Month:
				case DeviceDataType.Day:
				case DeviceDataType.Hour:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Прибавляет значение increment к дате value с учетом типа данных dataType.
		/// Даты с типом данных отличным от Расчетные часы, Сутки или Месяц будут неверно обработаны. 
		/// </summary>
		/// <param name="value"></param>
		/// <param name="dataType">Тип данных DeviceDataType.</param>
		/// <param name="increment"></param>
		/// <returns></returns>
		public static DateTime Increment(this DateTime value, DeviceDataType dataType, int increment)
		{
			switch (dataType)
			{
				case DeviceDataType.Day:
					return value.AddDays(increment);
				case DeviceDataType.Month:
					return value.AddMonths(increment);
				case DeviceDataType.Hour:
					return value.AddHours(increment);
				default:
					throw new InvalidEnumArgumentException(nameof(dataType), (int)dataType, typeof(DeviceDataType));
			}
		}

		/// <summary>
		/// Вычисляет разницу между датами first и second.
		/// </summary>
		/// <param name="dataType"></param>
		/// <param name="first"></param>
		/// <param name="second"></param>
		/// <returns></returns>
		public static long GetDifference(DeviceDataType dataType, DateTime first, DateTime second)
		{
			if (dataType == DeviceDataType.Month)
			{
				// Counts calendar months and ignores days. The year difference is multiplied by
				// MiddleDayHour, which is 12. For example, November of one year to February of the
				// next gives (2 − 11) + 12 × 1 = 3.
				return (second.Month - first.Month) + MiddleDayHour * (second.Year - first.Year);
			}

			// For Day and Hour the span is truncated toward zero, so 47.9 hours gives 47 and a
			// negative span gives a negative count.
			TimeSpan diff = second - first;

			switch (dataType)
			{
				case DeviceDataType.Day:
					return (long)diff.TotalDays;
				case DeviceDataType.Hour:
					return (long)diff.TotalHours;
				default:
					throw new ArgumentOutOfRangeException(nameof(dataType), $"Тип данных не поддерживает.");
			}
		}

		/// <summary>
		/// Приводит дату в соответствии с размерностью dataType, обнуляя младшие
		/// компоненты даты и времени.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="dataType"></param>
		/// <returns></returns>
		public static DateTime Normalize(this DateTime value, DeviceDataType dataType)
		{
			switch (dataType)
			{
				case DeviceDataType.Hour:
					return new DateTime(value.Year, value.Month, value.Day, value.Hour, 0, 0);
				case DeviceDataType.Day:
					return new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
				case DeviceDataType.Month:
					return new DateTime(value.Year, value.Month, 1, 0, 0, 0);
				case DeviceDataType.Current:
					// Current is not truncated to a bucket; Sanitize only drops the fraction of a
					// second.
					return Sanitize(value);
				default:
					throw new InvalidEnumArgumentException(nameof(dataType), (int)dataType, typeof(DeviceDataType));
			}
		}

		public static DateTime TryNormalize(this DateTime value, DeviceDataType dataType)
		{
			// Unlike Normalize, any other type is returned unchanged instead of throwing.
			switch (dataType)
			{
				case DeviceDataType.Current:
				case DeviceDataType.Month:
				case DeviceDataType.Day:
				case DeviceDataType.Hour:
					return Normalize(value, dataType);
				default:
					return value;
			}
		}

		public static DateTime Sanitize(DateTime value)
		{
			// Rebuilding from whole components drops milliseconds and finer ticks but keeps the
			// original Kind.
			return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, value.Kind);
		}

		/// <summary>
		/// Получает метку суток, корректно расчитанную в соответствии расчетным часом.
		/// </summary>
		/// <param name="dateTime">Заданная дата.</param>
		/// <param name="reportingHour">Расчетный час.</param>
		/// <param name="mode">Режим определения начала измерительных суток.</param>
		/// <returns>Метку времени.</returns>
		public static DateTime GetDay(DateTime dateTime, int reportingHour, ReportingHourMode mode)
		{
			CheckReportingHourValue(reportingHour);

			// Starts from the calendar date and moves it at most one day either way, depending on
			// mode and hour.
			DateTime day = dateTime.Date;

			switch (mode)
			{
				case ReportingHourMode.Default:
					if (reportingHour != 0)
					{
						// An early reporting hour puts the hours before it on the previous day.
						// For example, with hour 8, 06:00 on day D belongs to day D−1.
						if (reportingHour < MiddleDayHour)
						{
							if (dateTime.Hour < reportingHour)
							{
								day = day.AddDays(-1);
							}
						}
						else
						{
							// A late reporting hour puts the hours from it onward on the next day.
							// For example, with hour 20, 21:00 on day D belongs to day D+1.
							if (dateTime.Hour >= reportingHour)
							{
								day = day.AddDays(1);
							}
						}
					}
					break;

				case ReportingHourMode.StartOfDay:
					// StartOfDay always labels a day by the date it starts on, whatever the hour,
					// so with hour 20, 21:00 on day D stays on day D.
					if (dateTime.Hour < reportingHour)
					{
						day = day.AddDays(-1);
					}
					break;

				default:
					throw new InvalidEnumArgumentException();
			}

			return day;
		}

		/// <summary>
		/// Получает метку месяца, корректно расчитанную в соответствии расчетным днем.
		/// </summary>
		/// <param name="dateTime">Дата.</param>
		/// <param name="reportingDay">Расчетный день.</param>
		/// <returns>Метка дня.</returns>
		public static DateTime GetMonth(DateTime dateTime, int reportingDay)
		{
			CheckReportingDayValue(reportingDay);

			DateTime month = new DateTime(dateTime.Year, dateTime.Month, 1);

			// Mirrors GetDay. With reporting day 5, day 3 of month M belongs to M−1. With
			// reporting day 20, day 25 of month M belongs to M+1.
			if (reportingDay <= MiddleMonthDay)
			{
				if (dateTime.Day < reportingDay)
				{
					month = month.AddMonths(-1);
				}
			}
			else
			{
				if (dateTime.Day >= reportingDay)
				{
					month = month.AddMonths(1);
				}
			}

			return month;
		}

		public static DateTime GetFirstTimeMarkForDay(DateTime dateTime, int reportingHour, ReportingHourMode mode)
		{
			CheckReportingHourValue(reportingHour);

			// Gives the start of the reporting day, which matches GetDay. An early hour or
			// StartOfDay mode starts on the same date at the reporting hour. A late hour in
			// Default mode starts at the reporting hour on the previous date.
			if (mode == ReportingHourMode.StartOfDay || reportingHour < MiddleDayHour)
			{
				return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, reportingHour, 0, 0, 0);
			}
			else
			{
				return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, reportingHour, 0, 0, 0).AddDays(-1);
			}
		}

		public static DateTime GetLastTimeMarkForDay(DateTime dateTime, int reportingHour, ReportingHourMode mode)
		{
			CheckReportingHourValue(reportingHour);

			if (mode == ReportingHourMode.StartOfDay || reportingHour < MiddleDayHour)
			{
				// The reporting period runs until one tick before the reporting hour on the next
				// date, so the bounds from GetFirstTimeMarkForDay and this method form one day
				// with no overlap.
				return dateTime.Date.AddDays(1).AddHours(reportingHour).AddTicks(-1);
			}
			else
			{
				// With a late hour in Default mode the period ends one tick before the reporting
				// hour on the labelled date itself.
				return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, reportingHour, 0, 0, 0).AddTicks(-1);
			}
		}

		/// <summary>
		/// Only reportingDay is range-checked here. reportingHour is only compared with
		/// MiddleDayHour, and the result is a date at midnight, not a time mark.
		/// </summary>
		public static DateTime GetFirstTimeMarkForMonth(DateTime dateTime, int reportingDay, int reportingHour, ReportingHourMode mode)
		{
			CheckReportingDayValue(reportingDay);

			if (reportingDay <= MiddleMonthDay)
			{
				return new DateTime(dateTime.Year, dateTime.Month, reportingDay);
			}
			else
			{
				// A late reporting day means the month labelled M starts on that day in M−1,
				// matching GetMonth. One more day is added when a late hour in Default mode
				// already moves the boundary day forward.
				DateTime date = new DateTime(dateTime.Year, dateTime.Month, reportingDay).AddMonths(-1);

				if (reportingHour >= MiddleDayHour && mode != ReportingHourMode.StartOfDay)
				{
					return date.AddDays(1);
				}
				else
				{
					return date;
				}
			}
		}

		public static DateTime GetLastTimeMarkForMonth(DateTime dateTime, int reportingDay, int reportingHour, ReportingHourMode mode)
		{
			CheckReportingDayValue(reportingDay);

			if (reportingDay <= MiddleMonthDay)
			{
				// An early reporting day gives a month that ends the day before the same day of
				// the next month. For example, day 5 of month M gives day 4 of M+1.
				return new DateTime(dateTime.Year, dateTime.Month, reportingDay).AddMonths(1).AddDays(-1);
			}
			else
			{
				DateTime date = new DateTime(dateTime.Year, dateTime.Month, reportingDay).AddDays(-1);

				if (reportingHour >= MiddleDayHour && mode != ReportingHourMode.StartOfDay)
				{
					return date.AddDays(1);
				}
				else
				{
					return date;
				}
			}
		}

		private static void CheckReportingHourValue(int reportingHour)
		{
			if (reportingHour < MinReportingHour || reportingHour > MaxReportingHour)
			{
				throw new ArgumentOutOfRangeException(nameof(reportingHour), reportingHour, "Расчетный час задан неверно.");
			}
		}

		private static void CheckReportingDayValue(int reportingDay)
		{
			if (reportingDay < MinReportingDay || reportingDay > MaxReportingDay)
			{
				throw new ArgumentOutOfRangeException(nameof(reportingDay), reportingDay, "Расчетный день заданы неверно.");
			}
		}

		public static DateTime TrimSeconds(this DateTime date)
		{
			return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
		}

		/// <summary>
		/// Whole milliseconds are added back, so only ticks finer than a millisecond are dropped.
		/// </summary>
		public static DateTime TrimMicroSeconds(this DateTime date)
		{
			return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second).AddMilliseconds(date.Millisecond);
		}

		public static DateTime TrimMilliSeconds(this DateTime date)
		{
			return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Kind);
		}

		public static DateTime RoundToSeconds(this DateTime date)
		{
			// Below 500 ms the milliseconds are cut off, and from 500 up the time rounds up. For
			// example, 12:00:00.700 becomes 12:00:01. At exactly 0 ms the value is returned
			// unchanged, finer ticks included.
			switch (date.Millisecond)
			{
				case < 500 and not 0:
					return TrimMilliSeconds(date);
				case 0:
					return date;
				default:
					return TrimMilliSeconds(date).AddSeconds(1);
			}
		}

		public static string GetExcelDateTimeFormatString(DeviceDataType dataType)
		{
			switch (dataType)
			{
				case DeviceDataType.Month:
					return "MMM yyyy";

				case DeviceDataType.Day:
					return "dd.MM.yyyy";

				case DeviceDataType.Hour:
					return "dd.MM.yyyy HH:mm";

				case DeviceDataType.Current:
					return "dd.MM.yyyy HH:mm:ss";

				default:
					// Types without an Excel format get null, so callers must handle a missing
					// format string.
					return null;
			}
		}

		public static int GetMinutesSinceMidnight(this DateTime dateTime)
		{
			// For example, 13:45 gives 13 × 60 + 45 = 825.
			return (dateTime.Hour * 60) + dateTime.Minute;
		}

		/// <summary>
		/// Определяет действительно ли время даты в TimeStamp при
		/// том или ином типе данных. Например, миллисекунды
		/// в часовой точке данных недопустимы.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="dataType"></param>
		public static bool IsValidDateTimeValue(DateTime dateTime, DeviceDataType dataType)
		{
			// Each check compares the value with its own truncation, so any leftover part, even
			// one tick, makes it invalid. Current accepts any time, and any other type throws.
			if (dataType == DeviceDataType.Month)
			{
				if (dateTime > new DateTime(dateTime.Year, dateTime.Month, 1))
				{
					return false;
				}
			}
			else if (dataType == DeviceDataType.Day)
			{
				if (dateTime > new DateTime(dateTime.Year, dateTime.Month, dateTime.Day))
				{
					return false;
				}
			}
			else if (dataType == DeviceDataType.Hour)
			{
				if (dateTime > new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0))
				{
					return false;
				}
			}
			else if (dataType != DeviceDataType.Current)
			{
				throw new ArgumentOutOfRangeException(nameof(dataType), dataType, "Тип данных задан неверно.");
			}

			return true;
		}

		/// <summary>
		/// Проверяет корректность временной метки в соответствии с типом данных.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="dataType"></param>
		/// <exception cref="ArgumentException">Временная метка имеет неверное значение.</exception>
		public static void CheckDateTimeValue(DateTime dateTime, DeviceDataType dataType)
		{
			// An unsupported type has already thrown inside IsValidDateTimeValue, so the branches
			// below only choose the message for a timestamp that is not aligned to its bucket.
			if (IsValidDateTimeValue(dateTime, dataType))
			{
				return;
			}

			if (dataType == DeviceDataType.Month)
			{
				throw new ArgumentException(string.Format("Метка времени месячных данных {0} содержит дни, часы, минуты, либо секунды.", dateTime));
			}
			else if (dataType == DeviceDataType.Day)
			{
				throw new ArgumentException(string.Format("Метка времени суточных данных {0} содержит часы, минуты, либо секунды.", dateTime));
			}
			else if (dataType == DeviceDataType.Hour)
			{
				throw new ArgumentException(string.Format("Метка времени часовых данных {0} содержит минуты, секунды либо миллисекунды.", dateTime));
			}
			else
			{
				throw new ArgumentOutOfRangeException(nameof(dataType), dataType, "Тип данных задан неверно.");
			}
		}

		/// <summary>
		/// Возвращает дату родительской записи в соответствии
		/// с типом данных родительской записи.
		/// </summary>
		/// <param name="dateTime">Дата записи-потомка.</param>
		/// <param name="parentDataType">Тип данных родителя (Месяц, Сутки или расчетный час).</param>
		/// <param name="reportingDay"></param>
		/// <param name="reportingHour"></param>
		/// <param name="mode"></param>
		/// <returns></returns>
		public static DateTime GetParentRecordDate(DateTime dateTime, DeviceDataType parentDataType, int reportingDay, int reportingHour, ReportingHourMode mode)
		{
			switch (parentDataType)
			{
				case DeviceDataType.Month:
					// The moment is shifted forward by reportingHour hours before GetDay assigns
					// the reporting day, and GetMonth then assigns that day to its reporting
					// month.
					return GetMonth(GetDay(dateTime.AddHours(reportingHour), reportingHour, mode), reportingDay);

				case DeviceDataType.Day:
					return GetDay(dateTime, reportingHour, mode);

				default:
					// Every type other than Month and Day falls back to truncating to the hour.
					return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);
			}
		}

		public static DateTime CalculateConsumptionDateTime(DeviceDataType dataType, DateTime secondTotalsDate)
		{
			DateTime consumptionDateTime;

			if (dataType == DeviceDataType.Hour)
			{
				// The time is truncated to the hour, and readings in the first half of an hour are
				// credited to the previous hour. For example, totals at 14:10 give 13:00, and at
				// 14:40 they give 14:00.
				consumptionDateTime = secondTotalsDate.Date.AddHours(secondTotalsDate.Hour);

				if (secondTotalsDate.Minute < MiddleHourMinutes)
				{
					consumptionDateTime = consumptionDateTime.Increment(DeviceDataType.Hour, -1);
				}
			}
			else if (dataType == DeviceDataType.Day)
			{
				consumptionDateTime = secondTotalsDate.Date;

				// The day comparison includes 12, so a reading at 12:59 still goes to the previous
				// day, while for hours and months the split value itself stays in the current
				// period.
				if (secondTotalsDate.Hour <= MiddleDayHour)
				{
					consumptionDateTime = consumptionDateTime.Increment(DeviceDataType.Day, -1);
				}
			}
			else if (dataType == DeviceDataType.Month)
			{
				consumptionDateTime = new DateTime(secondTotalsDate.Year, secondTotalsDate.Month, 1);

				if (secondTotalsDate.Day < MiddleMonthDay)
				{
					consumptionDateTime = consumptionDateTime.Increment(DeviceDataType.Month, -1);
				}
			}
			else
			{
				throw new InvalidEnumArgumentException();
			}

			return consumptionDateTime;
		}

		public static (DateTime startTime, DateTime endTime) CalculateTotalsStartEndDataDate(DeviceDataType dataType, DateTime consumptionDateTime,
			byte reportingDay, byte reportingHour, ReportingHourMode reportingHourMode)
		{
			CheckReportingHourValue(reportingHour);
			CheckReportingDayValue(reportingDay);

			DateTime startTime;
			DateTime endTime;

			if (dataType == DeviceDataType.Hour)
			{
				// The window runs from one hour before to one hour after the truncated hour, so it
				// spans two hours.
				consumptionDateTime = new DateTime(consumptionDateTime.Year, consumptionDateTime.Month, consumptionDateTime.Day, consumptionDateTime.Hour, 0, 0);
				startTime = consumptionDateTime.Increment(DeviceDataType.Hour, -1);
				endTime = consumptionDateTime.Increment(DeviceDataType.Hour, 1);
			}
			else if (dataType == DeviceDataType.Day)
			{
				startTime = GetFirstTimeMarkForDay(consumptionDateTime, reportingHour, reportingHourMode);
				endTime = GetLastTimeMarkForDay(consumptionDateTime, reportingHour, reportingHourMode).AddTicks(1);
			}
			else if (dataType == DeviceDataType.Month)
			{
				startTime = GetFirstTimeMarkForMonth(consumptionDateTime, reportingDay, reportingHour, reportingHourMode);
				// The month's first date is passed through the day rule, so the interval starts at
				// the reporting hour. For example, with reporting day 5, hour 8 and Default mode,
				// month M starts at 08:00 on day 5 of M.
				startTime = GetFirstTimeMarkForDay(startTime, reportingHour, reportingHourMode);
				endTime = GetLastTimeMarkForMonth(consumptionDateTime, reportingDay, reportingHour, reportingHourMode);
				// The end is one tick past the last mark, which makes the interval half-open. For
				// reporting day 20, hour 20 and Default mode, month M runs from 20:00 on day 20 of
				// M−1 up to 20:00 on day 20 of M.
				endTime = GetLastTimeMarkForDay(endTime, reportingHour, reportingHourMode).AddTicks(1);
			}
			else
			{
				throw new InvalidEnumArgumentException();
			}

			return (startTime, endTime);
		}

		public static DateTime FormatTimeMark(DateTime dt, DeviceDataType dataType)
		{
			// PowerProfile is truncated like Hour here, while Current, which Normalize accepts,
			// throws.
			return dataType switch
			{
				DeviceDataType.Day => new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0),
				DeviceDataType.Hour or DeviceDataType.PowerProfile => new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0),
				DeviceDataType.Month => new DateTime(dt.Year, dt.Month, 1, 0, 0, 0, 0),
				_ => throw new ArgumentOutOfRangeException(nameof(dataType), dataType, "Неверный тип данных."),
			};
		}

		/// <summary>
		/// Приведение DateTime в UTC форма
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static DateTime AsUtc(this DateTime dt) => DateTime.SpecifyKind(dt, DateTimeKind.Utc);
	}
}
