/*
 * Defines flag enums that mark which derived or total values an electricity, power or gas and
 * water record holds, one bit per value, with Description and ShortDescription attributes giving
 * each value a label. Members combine with bitwise OR into one mask, and a value is present when
 * its bit is set. None is zero in every enum, and All, where it exists, sets every bit of the
 * underlying integer. ElectricCurrentsRecordValues uses long as its underlying type because its
 * members go past bit 31.
 */
using System;
using System.ComponentModel;
using Rallatro.Utils;

namespace Rallatro.Data {
	/// <summary>
	/// Идентификаторы производных  электроэнергии
	/// </summary>
	[Flags]
	public enum ElectricCurrentsRecordValues : long {

		/// <summary>
		/// None is zero, so it marks an empty mask and is not a flag of its own; Enum.HasFlag(None)
		/// returns true for any value.
		/// </summary>
		None = 0, //0

		/// <summary>
		/// S takes bit 0 as the plain value 1. Each later member shifts one bit further left, so
		/// each value owns a single bit and any set of them fits in one long.
		/// </summary>
		[ShortDescription("S")]
		S = 1,

		[ShortDescription("Sᴀ")]
		SA = 0x0001 << 1, // 1 << 1

		[ShortDescription("Sʙ")]
		SB = 0x0001 << 2, // 1 << 2

		[ShortDescription("Sᴄ")]
		SC = 0x0001 << 3, // 1 << 3

		[ShortDescription("P")]
		P = 0x0001 << 4, // 1 << 4

		[ShortDescription("+P")]
		Pp = 0x0001 << 5, // 1 << 5

		[ShortDescription("-P")]
		Pn = 0x0001 << 6, // 1 << 6

		[ShortDescription("Pᴀ")]
		PA = 0x0001 << 7, // 1 << 7

		[ShortDescription("Pʙ")]
		PB = 0x0001 << 8, // 1 << 8

		[ShortDescription("Pᴄ")]
		PC = 0x0001 << 9, // 1 << 9

		[ShortDescription("Q")]
		Q = 0x0001 << 10, // 1 << 10

		[ShortDescription("+Q")]
		Qp = 0x0001 << 11, // 1 << 11

		[ShortDescription("-Q")]
		Qn = 0x0001 << 12, // 1 << 12

		[ShortDescription("Qᴀ")]
		QA = 0x0001 << 13, // 1 << 13

		[ShortDescription("Qʙ")]
		QB = 0x0001 << 14, // 1 << 14

		[ShortDescription("Qᴄ")]
		QC = 0x0001 << 15,  // 1 << 15

		[ShortDescription("U")]
		U = 0x0001 << 16, // 1 << 16

		[ShortDescription("Uᴀ")]
		UA = 0x0001 << 17, // 1 << 17

		[ShortDescription("Uʙ")]
		UB = 0x0001 << 18, // 1 << 18

		[ShortDescription("Uᴄ")]
		UC = 0x0001 << 19, // 1 << 19

		[ShortDescription("I")]
		I = 0x0001 << 20, // 1 << 20

		[ShortDescription("Iᴀ")]
		IA = 0x0001 << 21, // 1 << 21

		/// <summary>
		/// Bits follow the assigned value, not the order of declaration: IB is bit 23 and IC is bit
		/// 22. A mask with IA, IB and IC set is (1 &lt;&lt; 21) | (1 &lt;&lt; 22) | (1 &lt;&lt; 23)
		/// = 0xE00000, so code that builds or reads masks must use the members and not their
		/// position.
		/// </summary>
		[ShortDescription("Iʙ")]
		IB = 0x0001 << 23, // 1 << 23

		[ShortDescription("Iᴄ")]
		IC = 0x0001 << 22, // 1 << 22

		[ShortDescription("φUᴀʙ")]
		PhiUAB = 0x0001 << 24, // 1 << 24

		[ShortDescription("φUᴀᴄ")]
		PhiUAC = 0x0001 << 25, // 1 << 25

		[ShortDescription("φUʙᴄ")]
		PhiUBC = 0x0001 << 26, // 1 << 26

		[ShortDescription("φUIᴀ")]
		PhiUIA = 0x0001 << 27, // 1 << 27

		[ShortDescription("φUIʙ")]
		PhiUIB = 0x0001 << 28, // 1 << 28

		[ShortDescription("φUIᴄ")]
		PhiUIC = 0x0001 << 29, // 1 << 29

		[ShortDescription("f")]
		Frequency = 0x0001 << 30, // 1 << 30

		/// <summary>
		/// From bit 31 on, the shift starts from the long literal 1L. The int 1 &lt;&lt; 31 is
		/// int.MinValue, which widened to long would also set bits 32 to 63. 1L &lt;&lt; 31 is
		/// 2147483648, with only that one bit set.
		/// </summary>
		[ShortDescription("Cosφ")]
		CosPhi = 0x0001L << 31, // 1L << 31

		[ShortDescription("Cosφ A")]
		CosPhiA = 0x0001L << 32, // 1L << 32

		[ShortDescription("Cosφ B")]
		CosPhiB = 0x0001L << 33, // 1L << 33

		[ShortDescription("Cosφ C")]
		CosPhiC = 0x0001L << 34, // 1L << 34

		[ShortDescription("Tвн")]
		T_internal = 0x0001L << 35, // 1L << 35

		/// <summary>
		/// ~None on a long is -1, which sets all 64 bits, including bits 36 to 63 that no member
		/// names. All therefore differs from the OR of the named members, and a mask compared with
		/// == All matches only when every bit is set.
		/// </summary>
		All = ~None
	}

	/// <summary>
	/// Идентификаторы производных  мощности
	/// </summary>
	[Flags]
	public enum ElectricPowerRecordValues {
		/// <summary>
		/// Power values use only bits 0 to 3, in the order +P, -P, +Q, -Q. This enum has no All
		/// member.
		/// </summary>
		None = 0x0000, // 0
		Pp = 0x0001 << 0, // 1 << 0
		Pn = 0x0001 << 1, // 1 << 1
		Qp = 0x0001 << 2, // 1 << 2
		Qn = 0x0001 << 3 // 1 << 3
	}

	/// <summary>
	/// Идентификаторы итоговых значений электроэнергии
	/// </summary>
	[Flags]
	public enum ElectricRecordValues {
		/// <summary>
		/// The int mask holds four tariffs of four bits each, then the sums over all tariffs, then
		/// the operating time.
		/// </summary>
		None = 0x0000, // 0

		/// <summary>
		/// Tariff k starts at bit 4·(k−1) and holds +A, −A, +R, −R in that order. For tariff 3 the
		/// base is 8, so Ap3 = 1 &lt;&lt; 8 = 256 and Rn3 = 1 &lt;&lt; 11 = 2048.
		/// </summary>
		[Description("+А1 - Активная электроэнергия (+) по 1-му тарифу")]
		[ShortDescription("+А1")]
		Ap1 = 0x0001 << 0, // 1 << 0

		[Description("-A1 - Активная электроэнергия (-) по 1-му тарифу")]
		[ShortDescription("-A1")]
		An1 = 0x0001 << 1, // 1 << 1

		[Description("+R1 - Реактивная электроэнергия (+) по 1-му тарифу")]
		[ShortDescription("+R1")]
		Rp1 = 0x0001 << 2, // 1 << 2

		[Description("-R1 - Реактивная электроэнергия (-) по 1-му тарифу")]
		[ShortDescription("-R1")]
		Rn1 = 0x0001 << 3, // 1 << 3

		[Description("+А2 - Активная электроэнергия (+) по 2-му тарифу")]
		[ShortDescription("+А2")]
		Ap2 = 0x0001 << 4, // 1 << 4

		[Description("-A2 - Активная электроэнергия (-) по 2-му тарифу")]
		[ShortDescription("-A2")]
		An2 = 0x0001 << 5, // 1 << 5

		[Description("+R2 - Реактивная электроэнергия (+) по 2-му тарифу")]
		[ShortDescription("+R2")]
		Rp2 = 0x0001 << 6, // 1 << 6

		[Description("-R2 - Реактивная электроэнергия (-) по 2-му тарифу")]
		[ShortDescription("-R2")]
		Rn2 = 0x0001 << 7, // 1 << 7

		[Description("+А3 - Активная электроэнергия (+) по 3-му тарифу")]
		[ShortDescription("+А3")]
		Ap3 = 0x0001 << 8, // 1 << 8

		[Description("-A3 - Активная электроэнергия (-) по 3-му тарифу")]
		[ShortDescription("-A3")]
		An3 = 0x0001 << 9, // 1 << 9

		[Description("+R3 - Реактивная электроэнергия (+) по 3-му тарифу")]
		[ShortDescription("+R3")]
		Rp3 = 0x0001 << 10, // 1 << 10

		[Description("-R3 - Реактивная электроэнергия (-) по 3-му тарифу")]
		[ShortDescription("-R3")]
		Rn3 = 0x0001 << 11, // 1 << 11

		[Description("+А4 - Активная электроэнергия (+) по 4-му тарифу")]
		[ShortDescription("+А4")]
		Ap4 = 0x0001 << 12, // 1 << 12

		[Description("-A4 - Активная электроэнергия (-) по 4-му тарифу")]
		[ShortDescription("-A4")]
		An4 = 0x0001 << 13, // 1 << 13

		[Description("+R4 - Реактивная электроэнергия (+) по 4-му тарифу")]
		[ShortDescription("+R4")]
		Rp4 = 0x0001 << 14, // 1 << 14

		[Description("-R4 - Реактивная электроэнергия (-) по 4-му тарифу")]
		[ShortDescription("-R4")]
		Rn4 = 0x0001 << 15, // 1 << 15

		/// <summary>
		/// Sums over all tariffs sit in bits 16 to 19, with the same +A, −A, +R, −R order as each
		/// tariff block.
		/// </summary>
		[Description("∑+А Активная электроэнергия (+) по сумме тарифов")]
		[ShortDescription("∑+А")]
		Ap = 0x0001 << 16, // 1 << 16

		[Description("∑-A Активная электроэнергия (-) по сумме тарифов")]
		[ShortDescription("∑-A")]
		An = 0x0001 << 17, // 1 << 17

		[Description("∑+R Реактивная электроэнергия по сумме тарифов")]
		[ShortDescription("∑+R")]
		Rp = 0x0001 << 18, // 1 << 18

		[Description("∑-R Реактивная электроэнергия по сумме тарифов")]
		[ShortDescription("∑-R")]
		Rn = 0x0001 << 19, // 1 << 19

		/// <summary>
		/// NormalOperationDuration is bit 20, the highest named bit here. GasRecordValues puts a
		/// member of the same name at bit 4, so the same name has a different value in each enum
		/// and masks must not be mixed between them.
		/// </summary>
		[Description("Tраб - Время нормальной работы")]
		[ShortDescription("Tраб")]
		NormalOperationDuration = 0x0001 << 20, // 1 << 20

		/// <summary>
		/// As an int, All is -1, so it also sets bits 21 to 31, which no member uses.
		/// </summary>
		All = ~None // 0xffff ffff
	}

	/// <summary>
	/// Идентификаторы производных для ХВС/ГВС
	/// </summary>
	[Flags]
	public enum GasRecordValues {
		/// <summary>
		/// Gas and water values fill bits 0 to 24, one bit per member, so any of them combine with
		/// | into one int mask.
		/// </summary>
		None = 0x0000, // 0

		[Description("T - Температура")]
		[ShortDescription("T")]
		T = 0x0001 << 0, // 1 << 0

		[Description("P - Давление")]
		[ShortDescription("P")]
		P = 0x0001 << 1, // 1 << 1

		[Description("Vраб - Объем")]
		[ShortDescription("Vраб")]
		V = 0x0001 << 2, // 1 << 2

		[Description("Vприв - Приведенный объем")]
		[ShortDescription("Vприв")]
		V_std = 0x0001 << 3, // 1 << 3

		[Description("Tраб - Время нормальной работы")]
		[ShortDescription("Tраб")]
		NormalOperationDuration = 0x0001 << 4, // 1 << 4

		[Description("Tнв - Температура наружного воздуха")]
		[ShortDescription("Tнв")]
		T_outdoor = 0x0001 << 5, // 1 << 5

		[Description("M - Масса газа")]
		[ShortDescription("M")]
		M = 0x0001 << 6, // 1 << 6

		[Description("dP - Перепад давления газа")]
		[ShortDescription("dP")]
		P_delta = 0x0001 << 7, // 1 << 7

		[Description("Коэффициент коррекции")]
		[ShortDescription("CCorr")]
		CorrectionCoeff = 0x0001 << 8, // 1 << 8

		[Description("Калорийность")]
		[ShortDescription("Калл")]
		CalorificValue = 0x0001 << 9, // 1 << 9

		[Description("Барометрическое давление")]
		[ShortDescription("Pb")]
		Pb = 0x0001 << 10, // 1 << 10

		[Description("Содержание CO2")]
		[ShortDescription("CO2")]
		CO2 = 0x0001 << 11, // 1 << 11

		[Description("Содержание азота")]
		[ShortDescription("N2")]
		N2 = 0x0001 << 12, // 1 << 12

		[Description("Объём в рабочих условиях за время остановки счёта")]
		[ShortDescription("VрабОС")]
		V_NoCount = 0x0001 << 13, // 1 << 13

		[Description("Плотность в стандартных условиях")]
		[ShortDescription("Po")]
		DensityStd = 0x0001 << 14, // 1 << 14

		[Description("Время остановки счёта")]
		[ShortDescription("Tост")]
		StopDuration = 0x0001 << 15, // 1 << 15

		[Description("Время отсутствия электропитания")]
		[ShortDescription("Tэп")]
		NoPowerDuration = 0x0001 << 16, // 1 << 16

		[Description("Время, в течение которого, расход был меньше минимума")]
		[ShortDescription("Tmin")]
		FlowUnderrunDuration = 0x0001 << 17, // 1 << 17

		[Description("Время, в течение которого, расход был больше максимума")]
		[ShortDescription("Tmax")]
		FlowOverrunDuration = 0x0001 << 18, // 1 << 18

		[Description("Время, в течение которого, температура больше максимума")]
		[ShortDescription("TTmax")]
		TempOverrunDuration = 0x0001 << 19, // 1 << 19

		[Description("Время, в течение которого, температура меньше минимума")]
		[ShortDescription("TTmin")]
		TempUnderrunDuration = 0x0001 << 20, // 1 << 20

		[Description("Время, в течение которого, давление больше максимума")]
		[ShortDescription("TPmax")]
		PressOverrunDuration = 0x0001 << 21, // 1 << 21

		[Description("Время, в течение которого, давление меньше минимума")]
		[ShortDescription("TPmin")]
		PressUnderrunDuration = 0x0001 << 22, // 1 << 22

		[Description("Время, в течение которого, расход ниже порога отсечки")]
		[ShortDescription("Thrmin")]
		FlowUnderrunThresholdDuration = 0x0001 << 23, // 1 << 23

		/// <summary>
		/// UnacceptablePhysicalStateDuration at bit 24 is the highest named bit, which leaves bits
		/// 25 to 31 unnamed.
		/// </summary>
		[Description("Время недопустимого физического состояния газа")]
		[ShortDescription("Tunacc")]
		UnacceptablePhysicalStateDuration = 0x0001 << 24, // 1 << 24
		/// <summary>
		/// As in ElectricRecordValues, ~None is -1 and covers the unnamed bits too, so All is not
		/// equal to the OR of the named members.
		/// </summary>
		All = ~None // 0xffff ffff
	}

}
