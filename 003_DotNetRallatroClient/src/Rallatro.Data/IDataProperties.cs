namespace Rallatro.Data {

	/// <summary>
	/// Свойства данных
	/// </summary>
	public interface IDataProperties {

		/// <summary>
		/// Результирующее(отображаемое) значение
		/// </summary>
		double Value { get; }

		/// <summary>
		/// Признак, что в текущих данных есть ошибка(отказ)
		/// </summary>
		bool IsBad { get; }

		/// <summary>
		/// Признак, что в текущих данных качество приемлемо.
		/// </summary>
		bool IsGood { get; }

		/// <summary>
		/// Признак, что данные расчетные
		/// </summary>
		bool IsCalc { get; }

		/// <summary>
		/// Признак, что в данных выполнена интерполяция
		/// </summary>
		bool IsInterpolated { get; }

		/// <summary>
		/// Признак, что в даных проведен сброс(очистка данных)
		/// </summary>
		bool IsReset { get; }

	}


	/// <summary>
	/// Типы записей о событиях на устройствах
	/// </summary>
	public enum DeviceEventArchiveType : byte {

		/// <summary>
		/// Общий (системный)
		/// </summary>
		[System.ComponentModel.Description("Общий (системный)")]
		Common = 0,

		/// <summary>
		/// По тепловому вводу
		/// </summary>
		[System.ComponentModel.Description("По тепловому вводу")]
		HeatLeadIn = 1,

		/// <summary>
		/// По каналу
		/// </summary>
		[System.ComponentModel.Description("По каналу")]
		Channel = 2,

		/// <summary>
		/// По дискретным входам
		/// </summary>
		[System.ComponentModel.Description("По дискретным входам")]
		DiscreteInput = 3,

		/// <summary>
		/// По дискретным выходам
		/// </summary>
		[System.ComponentModel.Description("По дискретным выходам")]
		DiscreteOutput = 4,

		/// <summary>
		/// Смена режима работы
		/// </summary>
		[System.ComponentModel.Description("Смена режима работы")]
		ModeChange = 5,

		/// <summary>
		/// Действия пользователя
		/// </summary>
		[System.ComponentModel.Description("Действия пользователя")]
		UserActions = 6,

		/// <summary>
		/// Архив времени перерывов в электропитании
		/// </summary>
		[System.ComponentModel.Description("Архив времени перерывов в электропитании")]
		PowerInterruptionPeriods = 7,

		/// <summary>
		/// Архив изменений параметров настройки
		/// </summary>
		[System.ComponentModel.Description("Архив изменений параметров настройки")]
		ConfigChanges = 8,

		/// <summary>
		/// Диагностические сообщения
		/// </summary>
		[System.ComponentModel.Description("Диагностические сообщения")]
		Diagnostics = 9,

		/// <summary>
		/// Нештатные ситуации
		/// </summary>
		[System.ComponentModel.Description("Нештатные ситуации")]
		Incidents = 10,

		/// <summary>
		/// Архив перерывов в электропитании за месяц
		/// </summary>
		[System.ComponentModel.Description("Архив перерывов в электропитании за месяц")]
		MonthPowerInterruptions = 11,

		/// <summary>
		/// Архив перерывов в электропитании за день
		/// </summary>
		[System.ComponentModel.Description("Архив перерывов в электропитании за день")]
		DayPowerInterruptions = 12,

		/// <summary>
		/// Диагностические сообщения, не влияющие на коммерческий учёт
		/// </summary>
		[System.ComponentModel.Description("Диагностические сообщения, не влияющие на коммерческий учёт")]
		DiagnosticNonAffectingRecording = 13,

		/// <summary>
		/// Нештатные ситуации, влияющие на коммерческий учёт
		/// </summary>
		[System.ComponentModel.Description("Нештатные ситуации, влияющие на коммерческий учёт")]
		IncidentsAffectingRecording = 14,

		/// <summary>
		/// Архив суточный обобщённых сообщений о НС
		/// </summary>
		[System.ComponentModel.Description("Архив суточный обобщённых сообщений о НС")]
		DaySummarizedIncidents = 15,

		/// <summary>
		/// Архив часовой обобщённых сообщений о НС
		/// </summary>
		[System.ComponentModel.Description("Архив часовой обобщённых сообщений о НС")]
		HourSummarizedIncidents = 16,

		/// <summary>
		/// Общие события
		/// </summary>
		[System.ComponentModel.Description("Общие события")]
		CommonEvents = 17,

		/// <summary>
		/// Индивидуальные события ПП
		/// </summary>
		[System.ComponentModel.Description("Индивидуальные события ПП")]
		IndividualEvents = 18,

		/// <summary>
		/// Архив НС за предыдущий и текущий месяцы
		/// </summary>
		[System.ComponentModel.Description("Архив НС за предыдущий и текущий месяцы")]
		PrevAndCurrMonthIncidents = 22,

		/// <summary>
		/// НС периферийных устройств
		/// </summary>
		[System.ComponentModel.Description("НС периферийных устройств")]
		PeripherialErrors = 23,

		/// <summary>
		/// Отказы
		/// </summary>
		[System.ComponentModel.Description("Отказы")]
		Failures = 24,

		/// <summary>
		/// Ошибки
		/// </summary>
		[System.ComponentModel.Description("Ошибки")]
		Errors = 25,

		/// <summary>
		/// Предупреждения
		/// </summary>
		[System.ComponentModel.Description("Предупреждения")]
		Warnings = 26,

		/// <summary>
		/// Сообщения
		/// </summary>
		[System.ComponentModel.Description("Сообщения")]
		Messages = 27,

		/// <summary>
		/// Основной журнал
		/// </summary>
		[System.ComponentModel.Description("Основной журнал")]
		BasicLog = 28,

		/// <summary>
		/// Системный журнал
		/// </summary>
		[System.ComponentModel.Description("Системный журнал")]
		SystemLog = 29,

		/// <summary>
		/// Журнал ГВС
		/// </summary>
		[System.ComponentModel.Description("Журнал ГВС")]
		HotWaterLog = 30,

		/// <summary>
		/// Ошибки системы 1
		/// </summary>
		[System.ComponentModel.Description("Ошибки системы 1")]
		System1 = 31,

		/// <summary>
		/// Ошибки системы 2
		/// </summary>
		[System.ComponentModel.Description("Ошибки системы 2")]
		System2 = 32,

		/// <summary>
		/// Ошибки системы 3
		/// </summary>
		[System.ComponentModel.Description("Ошибки системы 3")]
		System3 = 33,

		/// <summary>
		/// Статус 5
		/// </summary>
		[System.ComponentModel.Description("Cm.5")]
		Status5 = 34,

		/// <summary>
		/// Статус 6
		/// </summary>
		[System.ComponentModel.Description("Cm.6")]
		Status6 = 35,

		/// <summary>
		/// Статус системы
		/// </summary>
		[System.ComponentModel.Description("Cm.C")]
		StatusSys = 36,

		/// <summary>
		/// Аппаратные НС
		/// </summary>
		[System.ComponentModel.Description("Аппаратные НС")]
		HardwareIncidents = 37,

		/// <summary>
		/// События устройства
		/// </summary>
		[System.ComponentModel.Description("События устройства")]
		HardwareEvents = 38,

		/// <summary>
		/// События УУ
		/// </summary>
		[System.ComponentModel.Description("События УУ")]
		HsEvents = 39,

		/// <summary>
		/// События ТС
		/// </summary>
		[System.ComponentModel.Description("События ТС")]
		HmEvents = 40,

		/// <summary>
		/// События ТС
		/// </summary>
		[System.ComponentModel.Description("События ТС")]
		HeatSystemEvents = 41,

		/// <summary>
		/// Дополнительные НС
		/// </summary>
		[System.ComponentModel.Description("Дополнительные НС")]
		AdditionalIncidents = 42,

		/// <summary>
		/// Отказ датчиков
		/// </summary>
		[System.ComponentModel.Description("Отказ датчиков")]
		SensorFailures = 43,

		/// <summary>
		/// Нештатные состояния тепловой системы
		/// </summary>
		[System.ComponentModel.Description("Нештатные ситуации тепловой системы")]
		HeatSystemIncidents = 44,

		/// <summary>
		/// Аппаратные нештатные состояния
		/// </summary>
		[System.ComponentModel.Description("Аппаратные отказы")]
		HardwareFailures = 45,

		/// <summary>
		/// Стутус работы тепловой системы
		/// </summary>
		[System.ComponentModel.Description("Статус работы тепловой системы")]
		HeatSystemStatus = 46,

		/// <summary>
		/// Статус 2
		/// </summary>
		[System.ComponentModel.Description("Статус 2")]
		Status2 = 47,

		/// <summary>
		/// Статус 4
		/// </summary>
		[System.ComponentModel.Description("Статус 4")]
		Status4 = 48,

		/// <summary>
		/// Статус 7
		/// </summary>
		[System.ComponentModel.Description("Статус 7")]
		Status7 = 49,

		/// <summary>
		/// Журнал включения/выключения прибора
		/// </summary>
		[System.ComponentModel.Description("Журнал включения/выключения прибора")]
		OnOff = 50,

		/// <summary>
		/// Журнал открытия/закрытия крышки прибора
		/// </summary>
		[System.ComponentModel.Description("Журнал открытия/закрытия крышки прибора")]
		OpenClose = 51,

		/// <summary>
		/// Журнал параметризации
		/// </summary>
		[System.ComponentModel.Description("Журнал параметризации")]
		Param = 52,

		/// <summary>
		/// По импульсному входу
		/// </summary>
		[System.ComponentModel.Description("По импульсному входу")]
		PulseInput = 53,


		/// <summary>
		/// Журнал отключений
		/// </summary>
		[System.ComponentModel.Description("Журнал отключений")]
		Disconnect = 54,

		/// <summary>
		/// Журнал прошивки
		/// </summary>
		[System.ComponentModel.Description("Журнал прошивки")]
		Firmware = 55,

		/// <summary>
		/// Журналa начала событий качества электрической энергии
		/// </summary>
		[System.ComponentModel.Description("Журнала начала событий качества электрической энергии")]
		PowerQualityBegin = 56,

		/// <summary>
		/// Журналa окончания событий качества электрической энергии.
		/// </summary>
		[System.ComponentModel.Description("Журнала окончания событий качества электрической энергии.")]
		PowerQualityEnd = 57,

		/// <summary>
		/// Журнал связи
		/// </summary>
		[System.ComponentModel.Description("Журнал связи")]
		Communication = 58,

		/// <summary>
		/// Журнал сброса счетчика
		/// </summary>
		[System.ComponentModel.Description("Журнал сброса счетчика")]
		Reset = 59,

		/// <summary>
		/// Журнал безопасности
		/// </summary>
		[System.ComponentModel.Description("Журнал безопасности")]
		Security = 60,


		/// <summary>
		/// Журнал отказа электрической энергии
		/// </summary>
		[System.ComponentModel.Description("Журнал отказа электрической энергии")]
		PowerQualityFailure = 61,


		/// <summary>
		/// Архив месячных обобщённых сообщений о НС
		/// </summary>
		[System.ComponentModel.Description("Архив месячных обобщённых сообщений о НС")]
		MonthSummarizedIncidents = 62,

		/// <summary>
		/// Журнал по синхронизации времени
		/// </summary>
		[System.ComponentModel.Description("Журнал по синхронизации времени")]
		TimeSync = 63,

		/// <summary>
		/// Журнал обращений по неверному паролю
		/// </summary>
		[System.ComponentModel.Description("Журнал обращений по неверному паролю")]
		InvalidPassHandling = 64,

		/// <summary>
		/// Журнал диагностики встроенных часов
		/// </summary>
		[System.ComponentModel.Description("Журнал диагностики встроенных часов")]
		DiagnosticsBuiltClock = 65,

		/// <summary>
		/// Журнал записи даты/времени
		/// </summary>
		[System.ComponentModel.Description("Журнал записи даты/времени")]
		WriteDateTime = 66,

		/// <summary>
		/// Журнал изменений тарифного расписания
		/// </summary>
		[System.ComponentModel.Description("Журнал изменений тарифного расписания")]
		TariffScheduleChange = 67,

		/// <summary>
		/// Журнал изменений поправки часов
		/// </summary>
		[System.ComponentModel.Description("Журнал изменений поправки часов")]
		ChangeClockCorrection = 68,

		/// <summary>
		/// Журнал изменения режима или дат перехода зима/лето
		/// </summary>
		[System.ComponentModel.Description("Журнал изменения режима или дат перехода зима/лето")]
		ChangingModeOrDate = 69,

		/// <summary>
		/// Журнал обнуления тарифных накопителей
		/// </summary>
		[System.ComponentModel.Description("Журнал обнуления тарифных накопителей")]
		ZeroingTariffDrives = 70,

		/// <summary>
		/// Журнал изменений технологических параметров
		/// </summary>
		[System.ComponentModel.Description("Журнал изменений технологических параметров")]
		ChangeTechnologicalParam = 71,

		/// <summary>
		/// Качество электрической энергии
		/// </summary>
		[System.ComponentModel.Description("Качество электрической энергии")]
		PowerQuality = 72,

		/// <summary>
		/// Напряжений
		/// </summary>
		[System.ComponentModel.Description("Напряжений")]
		Voltage = 73,

		/// <summary>
		/// Токов
		/// </summary>
		[System.ComponentModel.Description("Токов")]
		Currents = 74,

		/// <summary>
		/// Коррекции данных
		/// </summary>
		[System.ComponentModel.Description("Коррекции данных")]
		DataCorrection = 75,

		/// <summary>
		/// Внешних воздействий
		/// </summary>
		[System.ComponentModel.Description("Внешних воздействий")]
		ExternalInfluences = 76,

		/// <summary>
		/// Коммуникационных событий
		/// </summary>
		[System.ComponentModel.Description("Коммуникационных событий")]
		CommunicationEvents = 77,

		/// <summary>
		/// Коррекции времени
		/// </summary>
		[System.ComponentModel.Description("Коррекции времени")]
		TimeCorrection = 78,

		/// <summary>
		/// Контроля доступа
		/// </summary>
		[System.ComponentModel.Description("Контроля доступа")]
		AccessControl = 79,

		/// <summary>
		/// Самодиагностики
		/// </summary>
		[System.ComponentModel.Description("Самодиагностики")]
		SelfDiagnosis = 80,

		/// <summary>
		/// Превышений тангенса
		/// </summary>
		[System.ComponentModel.Description("Превышений тангенса")]
		TangentExcess = 81,

		/// <summary>
		/// Состояний дискретных входов и выходов
		/// </summary>
		[System.ComponentModel.Description("Состояний дискретных входов и выходов")]
		DiscreteInputsOutputsStates = 82,

		/// <summary>
		/// Блокиратора реле нагрузки
		/// </summary>
		[System.ComponentModel.Description("Блокиратора реле нагрузки")]
		LoadRelayInterlock = 83,

		/// <summary>
		/// Порогов
		/// </summary>
		[System.ComponentModel.Description("Порогов")]
		Thresholds = 84,

		/// <summary>
		/// Управление нагрузкой
		/// </summary>
		[System.ComponentModel.Description("Управление нагрузкой")]
		LoadControl = 85,

		/// <summary>
		/// Небаланс токов
		/// </summary>
		[System.ComponentModel.Description("Небаланс токов")]
		CurrentUnbalance = 86,

		/// <summary>
		/// Качество электрической энергии на расчётный период
		/// </summary>
		[System.ComponentModel.Description("Качество электрической энергии на расчётный период")]
		PowerQualityBillingPeriod = 87,																				  

		/// <summary>
		/// Журнал смен контрольной суммы базы
		/// </summary>
		[System.ComponentModel.Description("Журнал смен контрольной суммы базы")]
		DatabaseChecksum = 88,

		/// <summary>
		/// Выход тангенса за порог на интервале интегрирования
		/// </summary>
		[System.ComponentModel.Description("Выход тангенса за порог на интервале интегрирования")]
		TangentExcessOnInterval = 89,

		/// <summary>
		/// Контроля мощности
		/// </summary>
		[System.ComponentModel.Description("Контроля мощности")]
		PowerControl = 90,

		/// <summary>
		/// Контроля блокиратора реле нагрузки
		/// </summary>
		[System.ComponentModel.Description("Контроля блокиратора реле нагрузки")]
		LoadRelayControl = 91,

		/// <summary>
		/// Реверс
		/// </summary>
		[System.ComponentModel.Description("Реверс")]
		Reverse = 92,

		/// <summary>
		/// Журнал инициализация первого массива профилей
		/// </summary>
		[System.ComponentModel.Description("Журнал инициализация первого массива профилей")]
		InitFirstProfileArray = 93,

		/// <summary>
		/// Журнал инициализация второго массива профилей
		/// </summary>
		[System.ComponentModel.Description("Журнал инициализация второго массива профилей")]
		InitSecondProfileArray = 94,

		/// <summary>
		/// Журнал программирование
		/// </summary>
		[System.ComponentModel.Description("Журнал программирование")]
		Programming = 95,

	}

}
