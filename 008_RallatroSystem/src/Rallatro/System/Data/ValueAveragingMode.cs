namespace Rallatro.Data
{
	/// <summary>
	/// Режим усреднения значений.
	/// </summary>
	public enum ValueAveragingMode
	{
		/// <summary>
		/// Среднее арифметическое.
		/// </summary>
		ArithmeticalMean = 0,
		/// <summary>
		/// Средневзвешенное.
		/// </summary>
		WeightedMean = 1
	}
}
