namespace Rallatro.Interop
{
	/// <summary>
	/// Сводная информация по жилому дому.
	/// </summary>
	public class GetHouseSummaryResponseParameters
	{
		/// <summary>
		/// Сводная информация по состоянию точек учета жилого дома.
		/// </summary>
		public MeasurePointStateSummaryInfo[] MeasurePointStateSummary { get; set; }

		/// <summary>
		/// Сводная информация по типам инцидентов жилого дома.
		/// </summary>
		public IncidentTypeSummaryInfo[] IncidentTypeSummary { get; set; }

		/// <summary>
		/// Сводная информация по состоянию опроса точек учета жилого дома.
		/// </summary>
		public MeasurePointPollStateSummaryInfo[] MeasurePointPollStateSummary { get; set; }

		/// <summary>
		/// Сравнение договорного и фактического потребления тепловой энергии жилого дома.
		/// </summary>
		public ConsumptionCompareSummaryInfo ConsumptionCompareSummary { get; set; }
	}
}
