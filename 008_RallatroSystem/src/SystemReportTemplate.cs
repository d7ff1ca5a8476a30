using System.ComponentModel;

/// <summary>
/// Типы шаблонов отчета, встроенных в систему.
/// </summary>
public enum SystemReportTemplate
{
	/// <summary>
	/// Пустой шаблон для точек учета
	/// </summary>
	[DescriptionAttribute("Пустой шаблон для точек учета")] 
	Base,

	/// <summary>
	/// Отопление
	/// </summary>
	[DescriptionAttribute("Отопление")] 
	Heat,

	/// <summary>
	/// ГВС
	/// </summary>
	[DescriptionAttribute("ГВС")] 
	HotWater,

	/// <summary>
	/// ХВС
	/// </summary>
	[DescriptionAttribute("ХВС")] 
	ColdWater,

	/// <summary>
	/// Пар
	/// </summary>
	[DescriptionAttribute("Пар")] 
	Steam,

	/// <summary>
	/// Потребление по помещению
	/// </summary>
	[DescriptionAttribute("Потребление по помещению")] 
	Room,

	/// <summary>
	/// Сводный отчет по помещениям дома
	/// </summary>
	[DescriptionAttribute("Сводный отчет по помещениям дома")] 
	HouseBalance,

	/// <summary>
	/// Поверка средств измерения
	/// </summary>
	[DescriptionAttribute("Поверка средств измерения")] 
	Calibration,

	/// <summary>
	/// ГВС по двум магистралям
	/// </summary>
	[DescriptionAttribute("ГВС по двум магистралям")] 
	HotWater2,

	/// <summary>
	/// Отчет с фиксированным набором объектов учета
	/// </summary>
	[DescriptionAttribute("Отчет с фиксированным набором объектов учета")] 
	FixedNodes,

	/// <summary>
	/// Ведомость параметров потребления по объекту учета
	/// </summary>
	[DescriptionAttribute("Ведомость параметров потребления по объекту учета")] 
	Node,

	/// <summary>
	/// Параметры потребление по точкам учета
	/// </summary>
	[DescriptionAttribute("Параметры потребление по точкам учета")] 
	MeasurePointConsumptionParameters,

	/// <summary>
	/// Сводное потребление по объектам учета (итоговые данные за период)
	/// </summary>
	[DescriptionAttribute("Сводное потребление по объектам учета (итоговые данные за период)")] 
	NodeSummary,

	/// <summary>
	/// Электроэнергия
	/// </summary>
	[DescriptionAttribute("Электроэнергия")] 
	Electricity,

	/// <summary>
	/// ХВС, суточный архив
	/// </summary>
	[DescriptionAttribute("ХВС, суточный архив")] 
	ColdWaterRevers,

	/// <summary>
	/// Акт повторного допуска
	/// </summary>
	[DescriptionAttribute("Акт повторного допуска")] 
	RepeatedPermitAct,

	/// <summary>
	/// Акт постановки на обслуживание
	/// </summary>
	[DescriptionAttribute("Акт постановки на обслуживание")] 
	RaisingAct,

	/// <summary>
	/// Акт снятия с обслуживания
	/// </summary>
	[DescriptionAttribute("Акт снятия с обслуживания")] 
	DisposalAct,

	/// <summary>
	/// Газ
	/// </summary>
	[DescriptionAttribute("Газ")] 
	Gas,

	/// <summary>
	/// Газ
	/// </summary>
	[DescriptionAttribute("Газ")] 
	NodeConsumption,

	/// <summary>
	/// Акт о выходе из строя узла учета
	/// </summary>
	[DescriptionAttribute("Акт о выходе из строя узла учета")] 
	FailureAct,

	/// <summary>
	/// Акт проверки узла учета
	/// </summary>
	[DescriptionAttribute("Акт проверки узла учета")] 
	CheckAct,

	/// <summary>
	/// Акт первичного допуска узла учета в эксплуатацию
	/// </summary>
	[DescriptionAttribute("Акт первичного допуска узла учета в эксплуатацию")] 
	FirstPermitAct,

	/// <summary>
	/// Профиль электрической мощности
	/// </summary>
	[DescriptionAttribute("Профиль электрической мощности")] 
	ElectricPower,

	/// <summary>
	/// Сводный по квартирным точкам учета для системы водоснабжения
	/// </summary>
	[DescriptionAttribute("Сводный по квартирным точкам учета для системы водоснабжения")] 
	CommunalMeasurePointWaterSummary,

	/// <summary>
	/// Сводный по обычным точкам учета для системы водоснабжения
	/// </summary>
	[DescriptionAttribute("Сводный по обычным точкам учета для системы водоснабжения")] 
	MeasurePointWaterSummary,

	/// <summary>
	/// Акт некачественного водоснабжения
	/// </summary>
	[DescriptionAttribute("Акт некачественного водоснабжения")] 
	LowQualityWaterAct,

	/// <summary>
	/// Сводный по обычным точкам учета для системы электроснабжения
	/// </summary>
	[DescriptionAttribute("Сводный по обычным точкам учета для системы электроснабжения")] 
	MeasurePointElectricSummary,

	/// <summary>
	/// Сводный по квартирным точкам учета для системы электроснабжения
	/// </summary>
	[DescriptionAttribute("Сводный по квартирным точкам учета для системы электроснабжения")] 
	CommunalMeasurePointElectricSummary,

	/// <summary>
	/// Состояние системы
	/// </summary>
	[DescriptionAttribute("Состояние системы")] 
	SystemState,

	/// <summary>
	/// Паспорт объекта учета
	/// </summary>
	[DescriptionAttribute("Паспорт объекта учета")] 
	NodePassport,

    /// <summary>
    /// Баланс по балансовой группе
    /// </summary>
    [DescriptionAttribute("Баланс по балансовой группе")] 
    BalanceGroup,

	/// <summary>
	/// Все работы
	/// </summary>
	[DescriptionAttribute("Все работы")] 
	AllNodeJob,

	/// <summary>
	/// Планируемые работы
	/// </summary>
	[DescriptionAttribute("Планируемые работы")] 
	PlannedNodeJob,

	/// <summary>
	/// Метрология мощности
	/// </summary>
	[DescriptionAttribute("Метрология мощности")] 
	PowerMetrology,

	/// <summary>
	/// Коэффициенты энергии
	/// </summary>
	[DescriptionAttribute("Коэффициенты энергии")] 
	EnergyCoefficients,

	/// <summary>
	/// Средние нормы по помещениям
	/// </summary>
	[DescriptionAttribute("Средние нормы по помещениям")] 
	RoomAverageNorm,

	/// <summary>
	/// Метрология энергии
	/// </summary>
	[DescriptionAttribute("Метрология энергии")] 
	EnergyMetrology,

	/// <summary>
	/// Метрология энергии за сутки
	/// </summary>
	[DescriptionAttribute("Метрология энергии за сутки")] 
	EnergyMetrologyDay,

	/// <summary>
	/// Метрология мощности за сутки
	/// </summary>
	[DescriptionAttribute("Метрология мощности за сутки")] 
	PowerMetrologyDay,

	/// <summary>
	/// Метрология энергии за сутки по ступеням
	/// </summary>
	[DescriptionAttribute("Метрология энергии за сутки по ступеням")] 
	EnergyMetrologyDayGraduated,

	/// <summary>
	/// Метрология мощности за сутки по ступеням
	/// </summary>
	[DescriptionAttribute("Метрология мощности за сутки по ступеням")] 
	PowerMetrologyDayGraduated,

	/// <summary>
	/// Ведомость параметров закрытой системы теплоснабжения
	/// </summary>
	[DescriptionAttribute("Ведомость параметров закрытой системы теплоснабжения")] 
	ParameterSheetTcs,

	/// <summary>
	/// Ведомость параметров открытой системы теплоснабжения с ГВС
	/// </summary>
	[DescriptionAttribute("Ведомость параметров открытой системы теплоснабжения с ГВС")] 
	ParameterSheetTosGvs,

	/// <summary>
	/// Ведомость параметров открытой системы теплоснабжения без ГВС
	/// </summary>
	[DescriptionAttribute("Ведомость параметров открытой системы теплоснабжения без ГВС")] 
	ParameterSheetTosNoGvs,

	/// <summary>
	/// Ведомость параметров открытой системы теплоснабжения без ГВС по независимой схеме
	/// </summary>
	[DescriptionAttribute("Ведомость параметров открытой системы теплоснабжения без ГВС по независимой схеме")] 
	ParameterSheetTosNoGvsIso,

	/// <summary>
	/// Ведомость параметров холодного водоснабжения
	/// </summary>
	[DescriptionAttribute("Ведомость параметров холодного водоснабжения")] 
	ParameterSheetCws,

	/// <summary>
	/// Ведомость параметров электроснабжения
	/// </summary>
	[DescriptionAttribute("Ведомость параметров электроснабжения")] 
	ParameterSheetEs,

	/// <summary>
	/// Ведомость параметров импульсной системы
	/// </summary>
	[DescriptionAttribute("Ведомость параметров импульсной системы")] 
	ParameterSheetPs,

	/// <summary>
	/// Ведомость параметров газоснабжения
	/// </summary>
	[DescriptionAttribute("Ведомость параметров газоснабжения")] 
	ParameterSheetGas,

	/// <summary>
	/// Суточный отчет Zalvitor
	/// </summary>
	[DescriptionAttribute("Суточный отчет Zalvitor")] 
	ZalvitorDaily,

	/// <summary>
	/// Месячный отчет Zalvitor
	/// </summary>
	[DescriptionAttribute("Месячный отчет Zalvitor")] 
	ZalvitorMonthly,

	/// <summary>
	/// Полный суточный отчет Zalvitor
	/// </summary>
	[DescriptionAttribute("Полный суточный отчет Zalvitor")] 
	ZalvitorDailyFull,

	/// <summary>
	/// Полный месячный отчет Zalvitor
	/// </summary>
	[DescriptionAttribute("Полный месячный отчет Zalvitor")] 
	ZalvitorMonthlyFull,

	/// <summary>
	/// Регистрационный отчет Zalvitor
	/// </summary>
	[DescriptionAttribute("Регистрационный отчет Zalvitor")] 
	ZalvitorRegistration
}
