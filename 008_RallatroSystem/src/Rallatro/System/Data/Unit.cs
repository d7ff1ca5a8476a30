using System.ComponentModel;

namespace Rallatro.Data
{
	/// <summary>
	/// Единица измерения (для вычисляемой и расчетной ведичины). 
	/// </summary>
	public enum Unit
	{
		/// <summary>
		/// Без единиц измерения.
		/// </summary>
		[Description("(нет)")]
		None = 0,

		/// <summary>
		/// Техническая атмосфера.
		/// </summary>
		[Description("ат")]
		TechnicalAt = 1,
		/// <summary>
		/// Градус Цельсия.
		/// </summary>
		[Description("°C")]
		CelsiusDegree = 2,
		/// <summary>
		/// Тонна.
		/// </summary>
		[Description("т")]
		Ton = 3,
		/// <summary>
		/// Кубический метр.
		/// </summary>
		[Description("м³")]
		CubicMeter = 4,
		/// <summary>
		/// Гигакалория. 1 ГКал = 10^6 ккал.
		/// </summary>
		[Description("ГКал")]
		GigaCalorie = 5,
		/// <summary>
		/// Киловатт.
		/// </summary>
		[Description("кВт")]
		Kilowatt = 6,
		/// <summary>
		/// Час.
		/// </summary>
		[Description("ч")]
		Hour = 7,
		/// <summary>
		/// Сутки.
		/// </summary>
		[Description("cут")]
		Day = 8, 
		/// <summary>
		/// Киловатт*час.
		/// </summary>
		[Description("кВт*ч")]
		KilowattHour = 9, 
		/// <summary>
		/// Гигаджоуль.
		/// </summary>
		[Description("ГДж")]
		GigaJoule = 10, 
		/// <summary>
		/// Мегапаскаль.
		/// </summary>
		[Description("МПа")]
		MegaPascal = 11, 
		/// <summary>
		/// Импульс.
		/// </summary>
		[Description("имп")]
		Pulse = 12, 
		/// <summary>
		/// Килограмм.
		/// </summary>
		[Description("кг")]
		Kilogram = 13,
		/// <summary>
		/// Ватт.
		/// </summary>
		[Description("Вт")]
		Watt = 14, 
		/// <summary>
		/// Килопаскаль.
		/// </summary>
		[Description("кПа")]
		KiloPascal = 15,
		/// <summary>
		/// Киловатт*час тепловой энергии.
		/// </summary>
		[Description("кВт*ч")]
		KilowattHourHeat = 16,
		/// <summary>
		/// Мегаватт*час.
		/// </summary>
		[Description("МВт*ч")]
		MegawattHour = 17,
		/// <summary>
		/// Килограмм-сила на квадратный метр (кгс/кв.м).
		/// </summary>
		[Description("кгс/м²")]
		KilogramSquareMeter = 18,
		/// <summary>
		/// Литр.
		/// </summary>
		[Description("л")]
		Litre = 19,
		/// <summary>
		/// Бар (технический).
		/// </summary>
		[Description("бар")]
		Bar = 20,
		/// <summary>
		/// Тераджоуль.
		/// </summary>
		[Description("ТДж")]
		TeraJoule = 21,
		/// <summary>
		/// Килотонна.
		/// </summary>
		[Description("кт")]
		Kiloton = 22,
		/// <summary>
		/// Киловатт*час реактивной энергии.
		/// </summary>
		[Description("кВар*ч")]
		KilovarHour = 23,
		/// <summary>
		/// Ватт*час электрической энергии.
		/// </summary>
		[Description("Вт*ч")]
		WattHour = 24,
		/// <summary>
		/// Ватт*час реактивной энергии.
		/// </summary>
		[Description("Вар*ч")]
		VarHour = 25,
		/// <summary>
		/// Мегаджоуль.
		/// </summary>
		[Description("МДж")]
		MegaJoule = 26,
		/// <summary>
		/// Мегаватт*час тепловой энергии.
		/// </summary>
		[Description("МВт*ч")]
		MegawattHourHeat = 27,
		/// <summary>
		/// Ватт*час тепловой энергии.
		/// </summary>
		[Description("Вт*ч")]
		WattHourHeat = 28,
		/// <summary>
		/// Джоуль.
		/// </summary>
		[Description("Дж")]
		Joule = 29,
		/// <summary>
		/// Ватт тепловой энергии.
		/// </summary>
		[Description("Вт")]
		WattHeat = 30,
		/// <summary>
		/// Киловатт тепловой энергии.
		/// </summary>
		[Description("кВт")]
		KilowattHeat = 31,
		/// <summary>
		/// Вольт-ампер реактивный.
		/// </summary>
		[Description("вар")]
		Var = 32,
		/// <summary>
		/// Киловольт-ампер реактивный.
		/// </summary>
		[Description("квар")]
		Kilovar = 33,
        /// <summary>
        /// Мегакалория.
        /// </summary>
        [Description("МКал")]
        MegaCalorie = 34,
        /// <summary>
        /// Килокалория.
        /// </summary>
        [Description("кКал")]
        KiloCalorie = 35,
        /// <summary>
        /// Килоджоуль (1 кДж = 10^3 Дж).
        /// </summary>
        [Description("кДж")]
        KiloJoule = 36,
        /// <summary>
        /// Процент.
        /// </summary>
        [Description("%")]
        Percent = 37,
        /// <summary>
        /// Миллионная доля.
        /// </summary>
        [Description("ppm")]
        Ppm = 38,
        /// <summary>
        /// Вольт-ампер.
        /// </summary>
        [Description("В*А")]
        VA = 39,
        /// <summary>
        /// Секунда.
        /// </summary>
        [Description("с")]
        Second = 40,
        /// <summary>
        /// Минута.
        /// </summary>
        [Description("мин")]
        Minute = 41,
        /// <summary>
        /// Метр.
        /// </summary>
        [Description("м")]
        Meter = 42,
        /// <summary>
        /// Килограмм на кубический метр.
        /// </summary>
        [Description("кг/м³")]
        KilogramPerCubicMeter = 43,
        /// <summary>
        /// Кельвин.
        /// </summary>
        [Description("K")]
        Kelvin = 44,
        /// <summary>
        /// Киловольт-ампер.
        /// </summary>
        [Description("кВ*А")]
        KiloVoltAmper = 45,
        /// <summary>
        /// Вольт.
        /// </summary>
        [Description("В")]
        Volt = 46,
        /// <summary>
        /// Герц.
        /// </summary>
        [Description("Гц")]
        Herz = 47,
        /// <summary>
        /// Градус (угол).
        /// </summary>
        [Description("°")]
        Degree = 48,
        /// <summary>
        /// Ампер.
        /// </summary>
        [Description("А")]
        Amper = 49
	}
}
