using System;

namespace Rallatro.Interop
{
	/// <summary>
	/// Задает пару начальной и конечной даты.
	/// </summary>
	public class DateIntervalObject
	{
		/// <summary>
		/// Время начала интервала.
		/// </summary>
		public DateTime StartDate { get; set; }

		/// <summary>
		/// Время окончания интервала.
		/// </summary>
		public DateTime EndDate { get; set; }
		
		/// <summary>
		/// Создает новый экземпляр класса, не задавая свойств.
		/// </summary>
		public DateIntervalObject()
		{

		}

		/// <summary>
		/// Создает новый экземпляр класса с заданными свойствами.
		/// </summary>
		/// <param name="startDate">Время начала интервала.</param>
		/// <param name="endDate">Время окончания интервала.</param>
		public DateIntervalObject(DateTime startDate, DateTime endDate)
		{
			// Both values are stored as given. Nothing here checks that the start comes before the
			// end, so callers must keep that order.
			StartDate = startDate;
			EndDate = endDate;
		}
	}
}
