using Rallatro.Diag;

namespace Rallatro.Interop
{
	/// <summary>
	/// Сводная информация по типам инцидентов жилого дома.
	/// </summary>
	public class IncidentTypeSummaryInfo
	{
		/// <summary>
		/// Тип инцидента.
		/// </summary>
		public IncidentType Type { get; set; }

		/// <summary>
		/// Количество.
		/// </summary>
		public int Count { get; set; }
	}
}
