/*
 * House-level consumption shapes. A balance request for one house, system type and date range gets
 * back house totals and a per-room breakdown. A summary request gets counts of measure points by
 * state, counts of incidents by type, counts by poll state, and a heat comparison of a contract
 * figure against a dated series. A room consumption request gets nullable per-room readings.
 */
using System;
using Rallatro.Core;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class HeatLossObject
	{
		/// <summary>
		/// Each month holds a nullable float, so a month with no figure is null rather than 0.
		/// Percent is nullable too.
		/// </summary>
		public int Year { get; set; }
		public float? Jan { get; set; }
		public float? Feb { get; set; }
		public float? Mar { get; set; }
		public float? Apr { get; set; }
		public float? May { get; set; }
		public float? Jun { get; set; }
		public float? Jul { get; set; }
		public float? Aug { get; set; }
		public float? Sep { get; set; }
		public float? Oct { get; set; }
		public float? Nov { get; set; }
		public float? Dec { get; set; }
		public float? Percent { get; set; }
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetHouseBalanceRequestParameters
	{
		public int HouseId;
		public SystemType SystemType;
		public DateTime StartDate;
		public DateTime EndDate;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetHouseBalanceResponseParameters
	{
		/// <summary>
		/// The rooms come as RoomObject records, and their figures sit in RoomsData, which is keyed
		/// by RoomId. Nothing here checks that every room has a data entry.
		/// </summary>
		public RoomObject[] Rooms;
		/// <summary>
		/// House totals are doubles, while the room consumption readings further down are nullable
		/// floats.
		/// </summary>
		public double HouseConsumption;
		public double SumRoomConsumption;
		public double SumNormRoomConsumptionForDaysWithoutMeters;
		public double ODN;
		public double NormUsage;
		public HouseBalanceRoomData[] RoomsData;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class HouseBalanceRoomData
	{
		/// <summary>
		/// Links the entry back to a room by id; the other fields are that room's own balance
		/// figures.
		/// </summary>
		public int RoomId;
		public double Consumption;
		public double NormConsumptionForDaysWithoutMeter;
		public double WorkingDayCount;
		public double ODN;
		public double TotalConsumption;
		public double NormConsumption;
		public double Saving;
	}


	[Rallatro.Serialization.RallatroSerializable]
	public class GetHouseSummaryRequestParameters
	{
		public int HouseId;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetHouseSummaryResponseParameters
	{
		public MeasurePointStateSummaryInfo[] MeasurePointStateSummary;
		public IncidentTypeSummaryInfo[] IncidentTypeSummary;
		public MeasurePointPollStateSummaryInfo[] MeasurePointPollStateSummary;
		public ConsumptionCompareSummaryInfo ConsumptionCompareSummary;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class ConsumptionCompareSummaryInfo
	{
		public float HeatContractConsumption;
		/// <summary>
		/// A list of date and value pairs, set against the single HeatContractConsumption figure.
		/// </summary>
		public DataParamRecordInfo[] HeatConsumption;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DataParamRecordInfo
	{
		public DateTime Date;
		public float Value;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class MeasurePointStateSummaryInfo
	{
		public Rallatro.Core.MeasurePointState State;
		public int Count;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class IncidentTypeSummaryInfo
	{
		public Rallatro.Diag.IncidentType Type;
		public int Count;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class MeasurePointPollStateSummaryInfo
	{
		/// <summary>
		/// Unlike the state and incident summaries, which key by enum, the poll state key is a
		/// plain string.
		/// </summary>
		public string State;
		public int Count;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetRoomsConsumptionRequestParameters
	{
		public int HouseId;
		public DateTime StartDate;
		public DateTime EndDate;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetRoomsConsumptionResponseParameters
	{
		public RoomConsumptionObject[] Consumption;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class RoomConsumptionObject
	{
		/// <summary>
		/// The first eight readings are public fields and the rest are auto-properties. Every
		/// reading is nullable, so a reading with no value is null.
		/// </summary>
		public int RoomId;
		public float? V_heat;
		public float? M_heat;
		public float? Q_heat;
		public float? V_hotwater;
		public float? M_hotwater;
		public float? Q_hotwater;
		public float? V_coldwater;
		public float? M_coldwater;
		public float? V_gas { get; set; }
		public float? V_std { get; set; }
		public float? Ap { get; set; }
		public float? Ap1 { get; set; }
		public float? Ap2 { get; set; }
		public float? Ap3 { get; set; }
		public float? Ap4 { get; set; }
	}

}
