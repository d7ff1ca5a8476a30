/*
 * Request and response shapes for temperature charts and contract analysis. Each request is
 * bounded by a start and end date.
 */
using System;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class TemperatureChartRequestParameters
	{
		/// <summary>
		/// Both ids are nullable, so a request may carry a node id, a measure point id, both or
		/// neither; these types set no rule on which must be present.
		/// </summary>
		public int? NodeId;
		public int? MeasurePointId;
		public DateTime StartDate;
		public DateTime EndDate;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class TemperatureChartResponseParameters
	{
		public MeasurePointObject MeasurePoint;

		/// <summary>
		/// Plain floats with no nullable form, so an unset norm reads as 0.
		/// </summary>
		public float NormT1;
		public float NormT2;
		public float NormToutdoor;
		
		public TemperatureComplianceAnalysisDataRecordObject[] Data;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class ContractAnalysisRequestParameters
	{
		public int MeasurePointId;
		public DateTime StartDate;
		public DateTime EndDate;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class ContractAnalysisResponseParameters
	{
		public ContractAnalysisDataObject[] Data;
	}
}
