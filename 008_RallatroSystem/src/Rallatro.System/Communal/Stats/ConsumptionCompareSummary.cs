/*
 * Holds the heat comparison for a house summary: a contract heat value and dated heat consumption
 * values, filled by House.GetSummaryDataAsync.
 */
using System;
using System.Collections.ObjectModel;

namespace Rallatro.Communal
{
	public class ConsumptionCompareSummary
	{
		// Норматив потребления тепла
		public float HeatContractConsumption { get; internal set; }

		// Потребление тепла
		public ReadOnlyCollection<DataParamRecord> HeatConsumption { get; internal set; }
	}

	public class DataParamRecord
	{
		public DateTime Date { get; internal set; }

		public float Value { get; internal set; }
	}
}
