using System;

namespace Rallatro.Data
{
	/// <summary>
	/// Атрибуты записи интегральных архивов.
	/// </summary>
	[Flags]
	public enum TotalsRecordAttributes : byte
	{
		/// <summary>
		/// Отсутствии атрибутов
		/// </summary>
		None = 0x00,
		/// <summary>
		/// Сброс итоговых значений
		/// </summary>
		TotalsReset = 0x01,
		/// <summary>
		/// Почасовая запись
		/// </summary>
		HourTotals = 0x02,
		/// <summary>
		/// Суточная запись
		/// </summary>
		DayTotals = 0x04,
		/// <summary>
		/// Месячная запись
		/// </summary>
		MonthTotals = 0x08,
		/// <summary>
		/// Текущая запись
		/// </summary>
		CurrentTotals = 0x10,
		/// <summary>
		/// Внешние данные
		/// </summary>
		ExternalData = 0x20,
		/// <summary>
		/// Запись обработана методом интерполяции
		/// </summary>
		Interpolated = 0x40
	}
}
