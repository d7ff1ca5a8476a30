/*
 * Read-only house summary built by House.GetSummaryDataAsync. It holds counts per measure point
 * state, per incident type and per poll state, plus the heat consumption comparison. The
 * constructor wraps the given arrays in ReadOnlyCollection views, and each record type pairs one
 * category with its count and is only created inside the library.
 */
using System.Collections.ObjectModel;
using Rallatro.Core;
using Rallatro.Diag;

namespace Rallatro.Communal
{
	public class HouseSummaryData
	{
		// Состояние ИТП
		public ReadOnlyCollection<MeasurePointStateSummaryRecord> MeasurePointStateSummary { get; private set; }

		// Аварии
		public ReadOnlyCollection<IncidentTypeSummaryRecord> IncidentTypeSummary { get; private set; }

		// Опрос ИТП
		public ReadOnlyCollection<MeasurePointPollStateSummaryRecord> MeasurePointPollStateSummary { get; private set; }

		// Сравнение теплопотребления
		public ConsumptionCompareSummary ConsumptionCompareSummary { get; private set; }

		/// <summary>
		/// The arrays are wrapped, not copied, so they must not change afterwards. A null array
		/// makes the ReadOnlyCollection constructor throw ArgumentNullException.
		/// </summary>
		internal HouseSummaryData(
			MeasurePointStateSummaryRecord[] measurePointStateSummary,
			IncidentTypeSummaryRecord[] incidentTypeSummary,
			MeasurePointPollStateSummaryRecord[] measurePointPollStateSummary,
			ConsumptionCompareSummary consumptionCompareSummary
		)
		{
			this.MeasurePointStateSummary = new ReadOnlyCollection<MeasurePointStateSummaryRecord>(measurePointStateSummary);
			this.IncidentTypeSummary = new ReadOnlyCollection<IncidentTypeSummaryRecord>(incidentTypeSummary);
			this.MeasurePointPollStateSummary = new ReadOnlyCollection<MeasurePointPollStateSummaryRecord>(measurePointPollStateSummary);
			this.ConsumptionCompareSummary = consumptionCompareSummary;
		}
	}

	public class IncidentTypeSummaryRecord
	{
		public IncidentType Type { get; private set; }

		public int Count { get; private set; }

		internal IncidentTypeSummaryRecord(IncidentType type, int count)
		{
			this.Type = type;
			this.Count = count;
		}
	}

	public class MeasurePointPollStateSummaryRecord
	{
		/// <summary>
		/// Unlike the other two record types, the poll state is a plain string rather than an enum.
		/// </summary>
		public string State { get; private set; }

		public int Count { get; private set; }

		internal MeasurePointPollStateSummaryRecord(string state, int count)
		{
			this.State = state;
			this.Count = count;
		}
	}

	public class MeasurePointStateSummaryRecord
	{
		public MeasurePointState State { get; private set; }

		public int Count { get; private set; }

		internal MeasurePointStateSummaryRecord(MeasurePointState state, int count)
		{
			this.State = state;
			this.Count = count;
		}
	}
}
