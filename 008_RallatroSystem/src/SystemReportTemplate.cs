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
	PlannedNodeJob
}
