using System.ComponentModel;

namespace Rallatro.Data {
	/// <summary>
	/// Тип типа события
	/// </summary>
	public enum GeneralEventType : byte {
		/// <summary>
		/// Stored as a byte, so any new value must fit 0 to 255. None is zero, which is also what
		/// an unset field or default(GeneralEventType) holds.
		/// </summary>
		None = 0,
		/// <summary>
		/// Named values run from 1 to 8 without gaps. Casting any other byte still succeeds and
		/// gives an unnamed value, for which Enum.IsDefined returns false.
		/// </summary>
		FlowUnderrun = 1,
		FlowOverrun = 2,
		TempDiffLow = 3,
		FunctionalFailure = 4,
		FlowDirectionChange = 5,
		NoPower = 6,
		NoFlow = 7,
		ClockCorrection = 8,
	}

	/// <summary>
	/// Параметры настройки устройства
	/// </summary>
	public enum GeneralDeviceConfigParam : int {
		/// <summary>
		/// Не определено
		/// </summary>
		[Description("Не определено")]
		None = 0,

		/// <summary>
		/// Серийный номер
		/// </summary>
		[Description("Серийный номер")]
		SerialNumber = 1,

		/// <summary>
		/// Сетевой адрес ПП
		/// </summary>
		[Description("Сетевой адрес")]
		NetworkAddress = 2,

		/// <summary>
		/// Версия ПО
		/// </summary>
		[Description("Версия ПО")]
		SoftwareVersion = 3,

		/// <summary>
		/// Аппаратное исполнение ПП
		/// </summary>
		[Description("Аппаратное исполнение")]
		Hardware = 4,

		/// <summary>
		/// Расчетные сутки
		/// </summary>
		[Description("Расчетные сутки")]
		CheckoutDate = 5,

		/// <summary>
		/// Расчетный час
		/// </summary>
		[Description("Расчетный час")]
		CheckoutHour = 6,

		/// <summary>
		/// Схема измерения
		/// </summary>
		[Description("Схема измерения")]
		Scheme1 = 7,

		/// <summary>
		/// Контрольная сумма БД ПП
		/// </summary>
		[Description("Контрольная сумма БД прибора")]
		SettingsChecksum = 10,
		// параметры ел.энергии
		/// <summary>
		/// Коэффициент трансформации по току
		/// </summary>
		[Description("Коэффициент трансформации по току")]
		CurrentTransformationCoeff = 11,

		/// <summary>
		/// Коэффициент трансформации по напряжению
		/// </summary>
		[Description("Коэффициент трансформации по напряжению")]
		VoltageTransformationCoeff = 12,

		// параметры ХВС
		/// <summary>
		/// Температура холодной воды
		/// </summary>
		[Description("Температура холодной воды")]
		ColdWaterTemp = 13,

		/// <summary>
		/// Давление холодной воды
		/// </summary>
		[Description("Давление холодной воды")]
		ColdWaterPress = 14,
	}
}
