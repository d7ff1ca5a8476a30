using System;

namespace Rallatro
{
	/// <summary>
	/// Both bounds are inclusive. The lower bound is noon, so 1753-01-01 08:00 fails, and
	/// default(DateTime) always fails.
	/// </summary>
	internal static class ArgumentsChecker
	{
		/// <summary>
		/// Минимальное значение <see cref="DateTime"/>, которое будет отображено в базе данных
		/// без потери точности.
		/// </summary>
		private static readonly DateTime SqlDateTimeMinValue = new DateTime(1753, 1, 1, 12, 0, 0);
		/// <summary>
		/// Максимальное значение <see cref="DateTime"/>, которое будет отображено в базе данных
		/// без потери точности
		/// </summary>
		private static readonly DateTime SqlDateTimeMaxValue = new DateTime(9999, 12, 31, 23, 59, 59);

		/// <summary>
		/// Проверяет, поместится ли значение <see cref="DateTime"/> без потери точности в колонку типа "datetime" с точностью до секунд в базе данных.
		/// </summary>
		/// <param name="dateTime">Значение типа <see cref="DateTime"/> для проверки.</param>
		/// <returns><c>True</c>, если значение поместится без потери точности, <c>false</c> в противном случае.</returns>
		public static bool CheckSqlDateTime(DateTime dateTime)
		{
			// The comparison uses ticks only and ignores DateTime.Kind. Anything after 23:59:59 on
			// the last day, such as 23:59:59.5, is rejected.
			if (dateTime < SqlDateTimeMinValue || dateTime > SqlDateTimeMaxValue)
				return false;
			return true;
		}
	}
}
