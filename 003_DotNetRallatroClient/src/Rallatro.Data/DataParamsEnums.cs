using System.ComponentModel;
using Rallatro.Localization;
using Rallatro.Core.LanguageResources;
using Rallatro.Utils;

namespace Rallatro.Data {
	/// <summary>
	/// Тип измеряемого параметра
	/// </summary>
	public enum MeasuredParameter : byte {

		/// <summary>
		/// Не определен
		/// </summary>
		[Description("Не определен")]
		None = 0,

		/// <summary>
		/// Температура
		/// </summary>
		[Description("Температура")]
		Temp = 1,

		/// <summary>
		/// Массовый расход
		/// </summary>
		[Description("Массовый расход")]
		Mass = 2,

		/// <summary>
		/// Тепловая энергия
		/// </summary>
		[Description("Тепловая энергия")]
		Heat = 3,

		/// <summary>
		/// Давление
		/// </summary>
		[Description("Давление")]
		Press = 4,

		/// <summary>
		/// Время нормальной работы
		/// </summary>
		[Description("Время нормальной работы")]
		NormalOperationDuration = 5,

		/// <summary>
		/// Активная электроэнергия
		/// </summary>
		[Description("Активная электроэнергия")]
		ElectricActive = 6,

		/// <summary>
		/// Реактивная электроэнергия
		/// </summary>
		[Description("Реактивная электроэнергия")]
		ElectricReactive = 7,

		/// <summary>
		/// Объемный расход
		/// </summary>
		[Description("Объемный расход")]
		Volume = 8,

		/// <summary>
		/// Мощность
		/// </summary>
		[Description("Мощность")]
		Power = 9,

		/// <summary>
		/// Импульсы
		/// </summary>
		[Description("Импульсы")]
		Pulse = 10,

		/// <summary>
		/// Температура наружного воздуха
		/// </summary>
		[Description("Температура наружного воздуха")]
		TempOutdoor = 11,

		/// <summary>
		/// Температура холодной воды
		/// </summary>
		[Description("Температура холодной воды")]
		TempColdWater = 12,

		/// <summary>
		/// Давление холодной воды
		/// </summary>
		[Description("Давление холодной воды")]
		PressColdWater = 13,

		/// <summary>
		/// Теплопотребление
		/// </summary>
		[Description("Теплопотребление")]
		HeatDelta = 14,

		/// <summary>
		/// Перепад давления
		/// </summary>
		[Description("Перепад давления")]
		PressDelta = 15,

		/// <summary>
		/// Время остановки счёта
		/// </summary>
		[Description("Время остановки счёта")]
		StopDuration = 16,

		/// <summary>
		/// Время, в течение которого расход был меньше минимума
		/// </summary>
		[Description("Время, в течение которого расход был меньше минимума")]
		FlowUnderrunDuration = 17,

		/// <summary>
		/// Время, в течение которого расход был больше максимума
		/// </summary>
		[Description("Время, в течение которого расход был больше максимума")]
		FlowOverrunDuration = 18,

		/// <summary>
		/// Время, в течение которого разность температур была меньше минимума
		/// </summary>
		[Description("Время, в течение которого разность температур была меньше минимума")]
		TempDiffLowDuration = 19,

		/// <summary>
		/// Время отсутствия электропитания
		/// </summary>
		[Description("Время отсутствия электропитания")]
		NoPowerDuration = 20,

		/// <summary>
		/// Время действия нештатных ситуаций
		/// </summary>
		[Description("Время действия нештатных ситуаций")]
		IncidentDuration = 21,

		/// <summary>
		/// Время, в течение которого пар находился в насыщенном состоянии
		/// </summary>
		[Description("Время, в течение которого пар находился в насыщенном состоянии")]
		SaturatedSteamDuration = 22,

		/// <summary>
		/// Активная мощность
		/// </summary>
		[Description("Активная мощность")]
		ActivePower = 23,

		/// <summary>
		/// Реактивная мощность
		/// </summary>
		[Description("Реактивная мощность")]
		ReactivePower = 24,

		/// <summary>
		/// Полная мощность
		/// </summary>
		[Description("Полная мощность")]
		ApparentPower = 25,

		/// <summary>
		/// Напряжение
		/// </summary>
		[Description("Напряжение")]
		Voltage = 26,

		/// <summary>
		/// Ток
		/// </summary>
		[Description("Ток")]
		Current = 27,

		/// <summary>
		/// Фазовый угол
		/// </summary>
		[Description("Фазовый угол")]
		PhaseAngle = 28,

		/// <summary>
		/// Частота
		/// </summary>
		[Description("Частота")]
		Frequency = 29,

		/// <summary>
		/// Коэффициент мощности
		/// </summary>
		[Description("Коэффициент мощности")]
		PowerCoefficient = 30,

		/// <summary>
		/// Время
		/// </summary>
		[Description("Время")]
		Time = 31,

		/// <summary>
		/// Уровень жидкости
		/// </summary>
		[Description("Уровень жидкости")]
		WaterLevel = 32,

	}


	/// <summary>
	/// Вид вычисления отсутствующего потребления
	/// </summary>
	public enum MissingConsumptionCalculationMode : byte {
		/// <summary>
		/// The underlying type is byte, so values must stay within 0–255. None = 0 is also the
		/// value of an unassigned field.
		/// </summary>
		None = 0,
		Sum = 1,
		ByTotals = 2,
		ByPowerProfile = 3,
		AveragingCurrents = 4,
		ByFlow = 5,
	}

	/// <summary>
	/// Тип параметров получения сведений о состоянии электроэнергии
	/// </summary>
	public enum ElectricDataKind {
		/// <summary>
		/// Raw = 0 is the default for an unassigned field.
		/// </summary>
		Raw = 0,  
		Real = 1, 
		Active = 2,
		Consumption = 3,
	}


	/// <summary>
	/// Фаза электросети
	/// </summary>
	public enum ElectricPhase {
		/// <summary>
		/// None = 0 means no phase. A, B and C are numbered 1–3, so the value equals the phase
		/// number.
		/// </summary>
		None = 0,
		A = 1,
		B = 2,
		C = 3,
	}


	/// <summary>
	/// Вид интересующей электроэнергии
	/// </summary>
	public enum ElectricValueType {

		/// <summary>
		/// По умолчанию
		/// </summary>
		None = 0,

		/// <summary>
		/// Архив ПМ
		/// </summary>
		ArchivePower = 1,

		/// <summary>
		/// Профиль мощности
		/// </summary>
		PowerProfile = 2,

		/// <summary>
		/// ПКМ из настроек отчета
		/// </summary>
		ElectricCurrents = 3,

	}


	/// <summary>
	/// Параметр расчета потребления ЭЭ
	/// </summary>
	public enum ElectricPowerAveraging {

		/// <summary>
		/// nameof keeps the resource key tied to the Messages property, so renaming the property
		/// renames the key. The first argument is the default text.
		/// </summary>
		[LocalizedDescription("По умолчанию", nameof(Messages.ElectricPowerAveraging_Default), typeof(Messages))]
		Default = 0,

		[LocalizedDescription("Часовое", nameof(Messages.ElectricPowerAveraging_Hourly), typeof(Messages))]
		Hourly = 1,

		[LocalizedDescription("Суточное", nameof(Messages.ElectricPowerAveraging_Daily), typeof(Messages))]
		Daily = 2,

		/// <summary>
		/// HalfHourly = 3 comes after Daily = 2, so numeric order does not follow interval length.
		/// Do not compare these values as durations.
		/// </summary>
		[LocalizedDescription("Получасовое", nameof(Messages.ElectricPowerAveraging_HalfHourly), typeof(Messages))]
		HalfHourly = 3,

		/// <summary>
		/// Month carries only a fixed Description and has no Messages key.
		/// </summary>
		[Description("Месячное")]
		Month = 4,
	}


	/// <summary>
	/// Параметр учёта часа нарастающим итогом
	/// </summary>
	public enum ReportingHourMode : byte {
		/// <summary>
		/// The underlying type is byte. Default = 0 is the value of an unassigned field.
		/// </summary>
		Default = 0,
		StartOfDay = 1,
	}


	/// <summary>
	/// Тип давления
	/// </summary>
	public enum PressureType : byte {

		/// <summary>
		/// Неизвестный (abs или g)
		/// </summary>
		[Description("Неизвестен")]
		None = 0,

		/// <summary>
		/// Избыточное
		/// </summary>
		[Description("Избыточное")]
		Gauge = 1,

		/// <summary>
		/// Абсолютное
		/// </summary>
		[Description("Абсолютное")]
		Absolute = 2,
	}

}
