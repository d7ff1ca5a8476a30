using System;

namespace Rallatro.Data {
	/// <summary>
	/// Атрибуты итоговой записи
	/// </summary>
	[Flags]
	public enum TotalsRecordAttributes : byte {
		/// <summary>
		/// Flags set where None means no bits. Members are single bits from 2 to 64, leaving 1 and
		/// 128 unused; DayTotals | ExternalData gives 36.
		/// </summary>
		None = 0,

		/// <summary>
		/// Часовая запись
		/// </summary>
		HourTotals = 2,

		/// <summary>
		/// Суточная запись
		/// </summary>
		DayTotals = 4,

		/// <summary>
		/// Месячная запись
		/// </summary>
		MonthTotals = 8,

		/// <summary>
		/// ПКМ запись
		/// </summary>
		CurrentTotals = 16,

		/// <summary>
		/// Данные получены с сервера данных
		/// </summary>
		ExternalData = 32,

		/// <summary>
		/// Входные данные (нарастающие итоги) из CSV от квартиросъёмщиков
		/// </summary>
		TenantInput = 64
	}
}
