using Rallatro.Core;

namespace Rallatro.Interop
{
	/// <summary>
	/// Сводная информация по состоянию точек учета жилого дома.
	/// </summary>
	public class MeasurePointStateSummaryInfo
	{
		/// <summary>
		/// Состояние.
		/// </summary>
		public MeasurePointState State { get; set; }

		/// <summary>
		/// Количество.
		/// </summary>
		public int Count { get; set; }
	}
}
