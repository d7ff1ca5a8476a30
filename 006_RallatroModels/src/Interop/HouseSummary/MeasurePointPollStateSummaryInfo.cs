namespace Rallatro.Interop
{
	/// <summary>
	/// Сводная информация по состоянию опроса точек учета жилого дома.
	/// </summary>
	public class MeasurePointPollStateSummaryInfo
	{
		/// <summary>
		/// Состояние.
		/// </summary>
		public string State { get; set; }

		/// <summary>
		/// Количество.
		/// </summary>
		public int Count { get; set; }
	}
}
