namespace Rallatro.Interop
{
	/// <summary>
	/// Тип энтитии.
	/// </summary>
	public enum EntityType
	{
		/// <summary>
		/// Не выбрано ни одной энтитии.
		/// </summary>
		Empty = -1,
		/// <summary>
		/// Прибор учета ресурсов.
		/// </summary>
		Device = 2,

		/// <summary>
		/// Точка учета.
		/// </summary>
		MeasurePoint = 3,
		/// <summary>
		/// Лицевой счет.
		/// </summary>
		Account = 4,
		/// <summary>
		/// Сессия опроса.
		/// </summary>		
		PollSession = 6,
		/// <summary>
		/// Задача опроса.
		/// </summary>
		Task = 7,
		/// <summary>
		/// Журнал задачи.
		/// </summary>
		TaskLog = 8,
		/// <summary>
		/// Журнал сессии опроса.
		/// </summary>
		PollSessionLog = 9,
		/// <summary>
		/// Параметры системы.
		/// </summary>
		SystemParameter = 10,
		/// <summary>
		/// Текущие данные.
		/// </summary>
		CurrentData = 11,
		/// <summary>
		/// Группа лицевых счетов.
		/// </summary>
		AccountGroup = 13,
		/// <summary>
		/// Типы абонентов.
		/// </summary>
		ClientType = 14,
		/// <summary>
		/// Вычисляемые величины.
		/// </summary>
		CalculatedData = 15,
		/// <summary>
		/// Порт опроса.
		/// </summary>
		PollPort = 16,
		/// <summary>
		/// Нарушения условий рассчетов.
		/// </summary>
		Incident = 17,
		/// <summary>
		/// Абоненсткая сессия.
		/// </summary>
		ClientSession = 18,
		/// <summary>
		/// Сеть сбора показаний.
		/// </summary>
		DeviceNetwork = 19,
		/// <summary>
		/// Группа объектов учета.
		/// </summary>
		NodeGroup = 20,
		/// <summary>
		/// Организация.
		/// </summary>
		ServiceCompany = 21,
		/// <summary>
		/// Поставщик ресурсов.
		/// </summary>
		ResourceSupplier = 22,
		/// <summary>
		/// Дом.
		/// </summary>
		House = 23,
		/// <summary>
		/// Помещение.
		/// </summary>
		Room = 24,
		/// <summary>
		/// Шаблоны отчетов.
		/// </summary>
		ReportTemplate = 26,
		/// <summary>
		/// Графа баланса.
		/// </summary>
		BalanceLog = 27,
		/// <summary>
		/// Задание опроса.
		/// </summary>
		PollTask = 29,
		/// <summary>
		/// Карта.
		/// </summary>
		Map = 30,
		/// <summary>
		/// Узел учета.
		/// </summary>
		Node = 31,
		/// <summary>
		/// Абонент.
		/// </summary>
		Customer = 32,
		/// <summary>
		/// Типы датчиков.
		/// </summary>
		SensorType = 33,
		/// <summary>
		/// Сотрудник службы эксплуатации.
		/// </summary>
		Serviceman = 34,
		/// <summary>
		/// Голосовые сообщения (алармы).
		/// </summary>
		VoiceMessage = 35,
		/// <summary>
		/// Журнал абонентской сессии.
		/// </summary>
		ClientSessionLog = 36,
		/// <summary>
		/// Отчет.
		/// </summary>
		Report = 37,
		/// <summary>
		/// Поставщик ресурсов.
		/// </summary>
		Supplier = 38,
		/// <summary>
		/// Тип(модель) прибора/оборудования.
		/// </summary>
		EquipmentModel = 40,
		/// <summary>
		/// Задание на формирование отчета.
		/// </summary>
		ReportGeneratingTask = 41,
		/// <summary>
		/// Группа портов опроса.
		/// </summary>
		PollPortGroup = 42,
		/// <summary>
		/// Журнал лицевых счетов.
		/// </summary>
		AccountLog = 43,
		/// <summary>
		/// Настраиваемые атрибуты.
		/// </summary>
		CustomAttribute = 44,
		/// <summary>
		/// Объявление.
		/// </summary>
		Announcement = 45,
		/// <summary>
		/// Группа графов баланса.
		/// </summary>
		BalanceGroup = 46,
		/// <summary>
		/// Работа с узлом учета.
		/// </summary>
		NodeJob = 47,
		/// <summary>
		/// Файл.
		/// </summary>
		File = 48,
		/// <summary>
		/// Очередь сообщений.
		/// </summary>
		MessagesStorage = 49,
		/// <summary>
		/// Сервис опроса.
		/// </summary>
		PollService = 50,
		/// <summary>
		/// Режим обслуживания.
		/// </summary>
		ServicingStatus = 51,
		/// <summary>
		/// Системный журнал.
		/// </summary>
		SystemLog = 52,
		/// <summary>
		/// Тарифное расписание.
		/// </summary>
		TariffSchedule = 53
	}
}
