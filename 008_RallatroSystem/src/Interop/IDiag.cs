/*
 * Diagnostic settings. A DiagParam is one incident type with an enabled flag and up to two float
 * values. Default parameter requests name the entity kind, and the response gives node parameters
 * plus measure point defaults grouped by system and season.
 */
using Rallatro.Diag;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class DiagParam
	{
		public IncidentType IncidentType;
		public bool IsEnabled;
		public float Value1;
		public float Value2;

		public DiagParam()
		{
		}

		/// <summary>
		/// The constructors add arguments in order, so any value not passed stays at 0. For
		/// example, the three-argument form sets Value1 and leaves Value2 at 0.
		/// </summary>
		public DiagParam(IncidentType incidentType, bool isEnabled)
		{
			IncidentType = incidentType;
			IsEnabled = isEnabled;
		}

		public DiagParam(IncidentType incidentType, bool isEnabled, float value1)
		{
			IncidentType = incidentType;
			IsEnabled = isEnabled;
			Value1 = value1;
		}

		public DiagParam(IncidentType incidentType, bool isEnabled, float value1, float value2)
		{
			IncidentType = incidentType;
			IsEnabled = isEnabled;
			Value1 = value1;
			Value2 = value2;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DiagGetDefaultParamsRequest
	{
		/// <summary>
		/// MeasurePoint is the first member, so an unset DiagEntity means MeasurePoint.
		/// </summary>
		public enum DiagEntityType
		{
			MeasurePoint,
			Node
		}

		public DiagEntityType DiagEntity;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DiagMeasurePointDefaultParams
	{
		/// <summary>
		/// One array per system kind. Heat and hot water are also split into winter and summer,
		/// while the others have a single set.
		/// </summary>
		public DiagParam[] ParamsHeatWinter;
		public DiagParam[] ParamsHeatSummer;
		public DiagParam[] ParamsHotWaterWinter;
		public DiagParam[] ParamsHotWaterSummer;
		public DiagParam[] ParamsColdWater;
		public DiagParam[] ParamsSteam;
		public DiagParam[] ParamsGas;
		public DiagParam[] ParamsElectricity;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DiagGetParamsResponse
	{
		public DiagParam[] NodeParams;
		public DiagMeasurePointDefaultParams MeasurePointParams;
	}
}
