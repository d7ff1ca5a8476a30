using System.ComponentModel;

/// <summary>
/// Стандартные отчеты, которым по умолчанию назначаются встроенные шаблоны (<see cref="SystemReportTemplate"/>).
/// </summary>
public enum SystemReport
{
	/// <summary>
	/// Суточный отчет
	/// </summary>
	[Description("Суточный отчет")]
	DayReport,

	/// <summary>
	/// Отчет по ночному пику
	/// </summary>
	[Description("Отчет по ночному пику")]
	PeakNightReport,

	/// <summary>
	/// Отчет по средней норме
	/// </summary>
	[Description("Отчет по средней норме")]
	AverageNormReport,

	/// <summary>
	/// Отчет по дневному пику
	/// </summary>
	[Description("Отчет по дневному пику")]
	PeakDayReport,

	/// <summary>
	/// Ночной отчет
	/// </summary>
	[Description("Ночной отчет")]
	NightReport,

	/// <summary>
	/// Часовой отчет
	/// </summary>
	[Description("Часовой отчет")]
	HoursReport,

	/// <summary>
	/// Отчет по получасовому пику
	/// </summary>
	[Description("Отчет по получасовому пику")]
	PeakHalfHourReport,

	/// <summary>
	/// Отчет по часам пиковой нагрузки
	/// </summary>
	[Description("Отчет по часам пиковой нагрузки")]
	PeakHoursReport,

	/// <summary>
	/// Ведомость параметров
	/// </summary>
	[Description("Ведомость параметров")]
	ParamsReport,

	/// <summary>
	/// Суточный отчет Zalvitor
	/// </summary>
	[Description("Суточный отчет Zalvitor")]
	ZalvitorDaily,

	/// <summary>
	/// Месячный отчет Zalvitor
	/// </summary>
	[Description("Месячный отчет Zalvitor")]
	ZalvitorMonthly,

	/// <summary>
	/// Полный суточный отчет Zalvitor
	/// </summary>
	[Description("Полный суточный отчет Zalvitor")]
	ZalvitorDailyFull,

	/// <summary>
	/// Полный месячный отчет Zalvitor
	/// </summary>
	[Description("Полный месячный отчет Zalvitor")]
	ZalvitorMonthlyFull,

	/// <summary>
	/// Регистрационный отчет Zalvitor
	/// </summary>
	[Description("Регистрационный отчет Zalvitor")]
	ZalvitorRegistration,
}
