using System;

namespace Rallatro.Data
{
	/// <summary>
	/// The underlying type is long because the flags go past bit 31: StopDuration is 1L &lt;&lt; 31
	/// and the last two flags sit at bits 32 and 33. Each new flag should be written as 1L &lt;&lt;
	/// n, since an int shift would overflow at these positions. All is -1, which sets every one of
	/// the 64 bits, unused ones included. So a mask stays All only if it is never narrowed, and (x
	/// &amp; All) == x holds for any x. None is 0, so HasFlag(None) is always true; test for an
	/// empty record with == None instead.
	/// </summary>
	[Flags]
	/// <summary>
	/// Идентифициует величины конкретной записи, читаемой из архива тепловычислителя.
	/// Если величина содержится в записи, то идентификатор величина выставлен.
	/// </summary>
	public enum WaterRecordValues : long
	{
		/// <summary>
		/// В записи нет ни одной величины.
		/// </summary>
		None = 0x0000,
		/// <summary>
		/// Объем теплоносителя подающего трубопровода 1 .. 8.
		/// </summary>
		V_in = 0x0001,
		/// <summary>
		/// Объем теплоносителя обратного трубопровода 1 .. 8.
		/// </summary>
		V_out = 0x0002,
		/// <summary>
		/// Масса теплоносителя подающего трубопровода 1 .. 8.
		/// </summary>
		M_in = 0x0004,
		/// <summary>
		/// Масса теплоносителя обратного трубопровода 1 .. 8
		/// </summary>
		M_out = 0x0008,
		/// <summary>
		/// Температура теплоносителя подающего трубопровода 1 .. 8
		/// </summary>
		T_in = 0x0010,
		/// <summary>
		/// Температура теплоносителя обратного трубопровода 1 .. 8
		/// </summary>
		T_out = 0x0020,
		/// <summary>
		/// Температура холодной воды 1 .. 8
		/// </summary>
		T_cw = 0x0040,
		/// <summary>
		/// Температура наружного воздуха
		/// </summary>
		T_outdoor = 0x0080,
		/// <summary>
		/// Избыточное давление теплоносителя подающего трубопровода 1 .. 8
		/// </summary>
		P_in = 0x0100,
		/// <summary>
		/// Избыточное давление теплоносителя обратного трубопровода 1 .. 8
		/// </summary>
		P_out = 0x0200,
		/// <summary>
		/// Тепловая энергия теплоносителя подающего трубопровода 1 .. 8
		/// </summary>
		Q_in = 0x0400,
		/// <summary>
		/// Тепловая энергия теплоносителя обратного трубопровода 1 .. 8
		/// </summary>
		Q_out = 0x0800,
		/// <summary>
		/// Разность тепловой энергии подающего и обратного трубопроводов 1 .. 8
		/// </summary>
		Q_delta = 0x1000,
		/// <summary>
		/// Время наработки
		/// </summary>
		WorkTime = 0x2000,
		/// <summary>
		/// Разность температур
		/// </summary>
		T_delta = 1L << 14,
		/// <summary>
		/// Температура внутреннего воздуха
		/// </summary>
		T_indoor = 1L << 15,
		/// <summary>
		/// Контрольная температура
		/// </summary>
		T_control = 1L << 16,
		/// <summary>
		/// Базовая температура
		/// </summary>
		T_base = 1L << 17,
		/// <summary>
		/// Давление холодной воды
		/// </summary>
		P_cw = 1L << 18,
		/// <summary>
		/// Разность давлений
		/// </summary>
		P_delta = 1L << 19,
		/// <summary>
		/// Разность масс
		/// </summary>
		M_delta = 1L << 20,
		/// <summary>
		/// Разность объёмов
		/// </summary>
		V_delta = 1L << 21,
		/// <summary>
		/// Уровень воды
		/// </summary>
		H = 1L << 22,
		/// <summary>
		/// Степень открытия клапана
		/// </summary>
		ValvePercent = 1L << 23,
		/// <summary>
		/// Атмосферное давление
		/// </summary>
		AtmospherePressure = 1L << 24,
		/// <summary>
		/// Теплота сгорания
		/// </summary>
		CalorificValue = 1L << 25,
		/// <summary>
		/// Содержание углекислого газа
		/// </summary>
		CarbonDioxideContent = 1L << 26,
		/// <summary>
		/// Время нештатной ситуации
		/// </summary>
		IncidentDuration = 1L << 27,
		/// <summary>
		/// Время отсутствия питания
		/// </summary>
		NoPowerDuration = 1L << 28,
		/// <summary>
		/// Время расхода ниже минимума
		/// </summary>
		FlowUnderrunDuration = 1L << 29,
		/// <summary>
		/// Время расхода выше максимума
		/// </summary>
		FlowOverrunDuration = 1L << 30,
		/// <summary>
		/// Время останова
		/// </summary>
		StopDuration = 1L << 31,
		/// <summary>
		/// Время насыщенного пара
		/// </summary>
		SaturatedSteamDuration = 1L << 32,
		/// <summary>
		/// Время малой разности температур
		/// </summary>
		TempDiffLowDuration = 1L << 33,
		/// <summary>
		/// Все величины.
		/// </summary>
		All = -1
	}
}
