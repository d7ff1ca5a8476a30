using System.ComponentModel;

namespace Rallatro.Diag
{
	/// <summary>
	/// Тип нарушения.
	/// </summary>
	public enum IncidentType
	{
		/// <summary>
		/// Тип нарушения не определен.
		/// </summary>
		None = 0,
		/// <summary>
		/// Выход расхода за верхний диапазон датчика.
		/// </summary>
		[Description("Выход расхода за верхний диапазон датчика")]
		FlowGreaterThanMax = 1,
		/// <summary>
		/// Выход расхода за нижний диапазон датчика.
		/// </summary>
		[Description("Выход расхода за нижний диапазон датчика")]
		FlowLessThanMin = 2,
		/// <summary>
		/// Выход температуры за верхний диапазон датчика.
		/// </summary>
		[Description("Выход температуры за верхний диапазон датчика")]
		TempGreaterThanMax = 3,
		/// <summary>
		/// Выход температуры за нижний диапазон датчика.
		/// </summary>
		[Description("Выход температуры за нижний диапазон датчика")]
		TempLessThanMin = 4,
		/// <summary>
		/// Выход давления за верхний диапазон датчика.
		/// </summary>
		[Description("Выход давления за верхний диапазон датчика")]
		PressGreaterThanMax = 5,
		/// <summary>
		/// Выход давления за нижний диапазон датчика.
		/// </summary>
		[Description("Выход давления за нижний диапазон датчика")]
		PressLessThanMin = 6,
		/// <summary>
		/// Утечка.
		/// </summary>
		[Description("Утечка воды")]
		WaterLeak = 7,
		/// <summary>
		/// Превышение лимита на потребление.
		/// </summary>
		[Description("Превышение лимита на потребление")]
		LimitConsumptionExceed = 9,
		/// <summary>
		/// Превышение договорной нагрузки.
		/// </summary>
		[Description("Превышение договорной нагрузки")]
		ContractConsumptionExceed = 10,
		/// <summary>
		/// Порыв / сброс.
		/// </summary>
		[Description("Порыв / сброс")]
		WaterDischarge = 14,
		/// <summary>
		/// Недогрев подающей магистрали / перегрев обратной магистрали.
		/// </summary>
		[Description("Недогрев подающей магистрали / перегрев обратной магистрали")]
		ContractTemperature = 15,
		/// <summary>
		/// Отрицательный массовый расход.
		/// </summary>
		[Description("Отрицательный массовый расход")]
		NegativeMass = 22,
		/// <summary>
		/// Отрицательный водоразбор.
		/// </summary>
		[Description("Отрицательный водоразбор")]
		NegativeMassConsumption = 23,
		/// <summary>
		/// Нарушение баланса масс по точке учета.
		/// </summary>
		[Description("Нарушение баланса масс по точке учета")]
		MeasurePointMassImbalance = 25,
		/// <summary>
		/// Неполное время наработки.
		/// </summary>
		[Description("Неполное время наработки")]
		SmallWorkTime = 26,
		/// <summary>
		/// Малая разница температур в контуре циркуляции.
		/// </summary>
		[Description("Малая разница температур в контуре циркуляции")]
		SmallTempDifference = 27,
		/// <summary>
		/// Выход массового расхода из режима на подающей магистрали.
		/// </summary>
		[Description("Выход массового расхода из режима на подающей магистрали")]
		InletMassOutOfRange = 28,
		/// <summary>
		/// Выход массового расхода из режима на обратной магистрали.
		/// </summary>
		[Description("Выход массового расхода из режима на обратной магистрали")]
		OutletMassOutOfRange = 29,
		/// <summary>
		/// Выход температуры из режима на подающей магистрали.
		/// </summary>
		[Description("Выход температуры из режима на подающей магистрали")]
		InletTempOutOfRange = 30,
		/// <summary>
		/// Выход температуры из режима на обратной магистрали.
		/// </summary>
		[Description("Выход температуры из режима на обратной магистрали")]
		OutletTempOutOfRange = 31,
		/// <summary>
		/// Выход давления из режима на подающей магистрали.
		/// </summary>
		[Description("Выход давления из режима на подающей магистрали")]
		InletPressOutOfRange = 32,
		/// <summary>
		/// Выход давления из режима на обратной магистрали.
		/// </summary>
		[Description("Выход давления из режима на обратной магистрали")]
		OutletPressOutOfRange = 33,
		/// <summary>
		/// Выход теплоснабжения / теплопотребления из режима.
		/// </summary>
		[Description("Выход теплоснабжения / теплопотребления из режима")]
		HeatConsumptionOutOfRange = 35,
		/// <summary>
		/// Нарушение баланса масс по объекту учета.
		/// </summary>
		[Description("Нарушение баланса масс по объекту учета")]
		NodeMassImbalance = 36,
		/// <summary>
		/// Срабатывание сухого контакта.
		/// </summary>
		[Description("Датчик сухого контакта")]
		DryContactStateChanged = 37,
		/// <summary>
		/// Низкий заряд батареи.
		/// </summary>
		[Description("Низкий заряд батареи")]
		LowBattery = 38,
		/// <summary>
		/// Ошибки в работе прибора.
		/// </summary>
		[Description("Ошибки в работе устройства")]
		HardwareErrors = 39
	}
}
