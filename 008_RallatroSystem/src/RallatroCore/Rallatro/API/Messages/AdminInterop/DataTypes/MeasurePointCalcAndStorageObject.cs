using System;
using Rallatro.Serialization;
using Rallatro.Core;
using Rallatro.Poll;
using Rallatro.Data;
using System.ComponentModel;

namespace Rallatro.Interop
{
	/// <summary>
	/// Параметры расчета и хранения
	/// </summary>
	[RallatroSerializable]
	public class MeasurePointCalcAndStorageObject
	{
		/// <summary>
		/// Флаг, определяющий, нужно ли рассчитывать значения интеграторов
		/// </summary>
		private Boolean calculateMissingTotals = true;
		/// <summary>
		/// Defaults to true, so totals are filled from consumption unless this is switched off.
		/// </summary>
		[DisplayName("Определяет, включен ли расчет недостающих интеграторов по потреблению")]
		public Boolean CalculateMissingTotals
		{
			get { return calculateMissingTotals; }
			set { calculateMissingTotals = value; }
		}
		
		/// <summary>
		/// Флаг, определяющий, нужно ли рассчитывать значения интеграторов
		/// по данным от текущих интеграторов, когда их приращение не
		/// совпадает с приращением, за предыдущие суммируемые интервалы
		/// </summary>
		private Boolean calculateMissingTotalsEstimate = false;
		/// <summary>
		/// Defaults to false. When enabled, it estimates totals from current totals whose increment
		/// differs from the sum of the earlier summed intervals.
		/// </summary>
		[DisplayName("Определяет, включен ли расчет недостающих интеграторов по текущим интеграторам")]
		public Boolean CalculateMissingTotalsEstimate
		{
			get { return calculateMissingTotalsEstimate; }
			set { calculateMissingTotalsEstimate = value; }
		}
		
		/// <summary>
		/// Режим расчета значений часового потребления недостающих записей
		/// </summary>
		private MissingConsumptionCalculationMode сalculateMissingHourConsumption = MissingConsumptionCalculationMode.ByTotals;
		/// <summary>
		/// The hour mode starts as ByTotals, unlike the Sum used for day and month. A new object
		/// therefore treats hourly gaps differently from daily and monthly ones.
		/// </summary>
		[DisplayName("Определяет, включен ли расчет недостающего часового потебления")]
		public MissingConsumptionCalculationMode CalculateMissingHourConsumption
		{
			get { return сalculateMissingHourConsumption; }
			set { сalculateMissingHourConsumption = value; }
		}
		
		/// <summary>
		/// Режим расчета значений суточного потребления недостающих записей
		/// </summary>
		private MissingConsumptionCalculationMode calculateMissingDayConsumption = MissingConsumptionCalculationMode.Sum;
		[DisplayName("Определяет режим расчета недостающего суточного потебления")]
		public MissingConsumptionCalculationMode CalculateMissingDayConsumption
		{
			get { return calculateMissingDayConsumption; }
			set { calculateMissingDayConsumption = value; }
		}
		
		/// <summary>
		/// Режим расчета значений месячного потребления недостающих записей
		/// </summary>
		private MissingConsumptionCalculationMode calculateMissingMonthConsumption = MissingConsumptionCalculationMode.Sum;
		[DisplayName("Определяет режим расчета недостающего месячного потебления")]
		public MissingConsumptionCalculationMode CalculateMissingMonthConsumption
		{
			get { return calculateMissingMonthConsumption; }
			set { calculateMissingMonthConsumption = value; }
		}
		
		/// <summary>
		/// Флаг, определяющий, нужно ли рассчитывать недостающие значения
		/// во всех архивах
		/// </summary>
		private Boolean calculateMissingValues = true;
		/// <summary>
		/// Defaults to true. The heat-specific flag below is separate and starts as false, because
		/// its bool field has no initializer.
		/// </summary>
		[DisplayName("Определяет, включен ли расчет недостающих значений во всех архивах")]
		public Boolean CalculateMissingValues
		{
			get { return calculateMissingValues; }
			set { calculateMissingValues = value; }
		}
		
		/// <summary>
		/// Флаг, определяющий, нужно ли рассчитывать недостающие значения тепла
		/// </summary>
		private Boolean calculateMissingHeatValues;
		[DisplayName("Определяет, включен ли расчет недостающих значений тепла")]
		public Boolean CalculateMissingHeatValues
		{
			get { return calculateMissingHeatValues; }
			set { calculateMissingHeatValues = value; }
		}
		
		/// <summary>
		/// Способ осреднения значений при расчётах (средневзвешенный или
		/// среднеарифметический) 
		/// </summary>
		[DisplayName("Режим осреднения значений при расчете (температур и давлений)")]
		public ValueAveragingMode CalculatedValuesAveragingMode { get; set; }

		/// <summary>
		/// Давление в устройстве (абсолютное или избыточное)
		/// </summary>
		private PressureType devicePressureType = PressureType.Gauge;
		/// <summary>
		/// Starts as Gauge, while GetMeasurePointDataResponseParameters and
		/// SaveConsumptionDataRequestParams default their PressureType to Absolute. A value left
		/// unset therefore differs between these types.
		/// </summary>
		[DisplayName("Тип давление в устройстве")]
		public PressureType DevicePressureType
		{
			get { return devicePressureType; }
			set { devicePressureType = value; }
		}
	}
}
