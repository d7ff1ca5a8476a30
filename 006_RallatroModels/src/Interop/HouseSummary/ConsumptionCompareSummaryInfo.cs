using System;

namespace Rallatro.Interop
{
	/// <summary>
	/// Сравнение договорного и фактического потребления тепловой энергии.
	/// </summary>
	public class ConsumptionCompareSummaryInfo
	{
		/// <summary>
		/// Договорное потребление.
		/// </summary>
		public Single HeatContractConsumption { get; set; }

		/// <summary>
		/// Потребление тепловой энергии жилого дома.
		/// </summary>
		public DataParamRecordInfo[] HeatConsumption { get; set; }
	}

	/// <summary>
	/// One dated reading in the heat consumption series. Value is a single-precision float, the
	/// same type as HeatContractConsumption.
	/// </summary>
	public class DataParamRecordInfo
	{
		/// <summary>
		/// Дата записи.
		/// </summary>
		public DateTime Date { get; set; }

		/// <summary>
		/// Значение записи.
		/// </summary>
		public Single Value { get; set; }
	}
}
