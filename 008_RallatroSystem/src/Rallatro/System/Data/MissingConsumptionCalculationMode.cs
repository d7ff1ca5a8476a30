namespace Rallatro.Data
{
	/// <summary>
	/// Режим вычисления потребления для пропущенного часа.
	/// </summary>
	public enum MissingConsumptionCalculationMode : byte
	{
		/// <summary>
		/// Нет режима.
		/// </summary>
		None = 0,

		/// <summary>
		/// По сумме.
		/// </summary>
		Sum = 1,
		/// <summary>
		/// По интегральным значениям.
		/// </summary>
		ByTotals = 2,
		/// <summary>
		/// По профилю мощности.
		/// </summary>
		ByPowerProfile = 3
	}
}
