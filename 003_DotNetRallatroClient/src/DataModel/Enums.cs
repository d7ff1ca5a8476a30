#define RALLATRO
using System;
using Rallatro.Core.Hardware.Modbus;
#if RALLATRO
using Rallatro.Localization;
using Rallatro.Core.LanguageResources;
#endif
namespace Rallatro.Core
{
	/// <summary>
	/// Статус драйвера
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum DriverStatus : byte
	{
		/// <summary>
		/// В разработке
		/// </summary>
		[System.ComponentModel.Description("В разработке")]
		InDevelopment = 0,
		/// <summary>
		/// Предварительная версия
		/// </summary>
		[System.ComponentModel.Description("Предварительная версия")]
		PreRelease = 1,
		/// <summary>
		/// Окончательная версия
		/// </summary>
		[System.ComponentModel.Description("Окончательная версия")]
		Release = 2
	}
	/// <summary>
	/// Фазность электрических сетей/оборудования
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum ElectricPhases : int
	{
		/// <summary>
		/// Не задано
		/// </summary>
		[System.ComponentModel.Description("Не задано")]
		None = 0,
		/// <summary>
		/// Однофазный
		/// </summary>
		[System.ComponentModel.Description("Однофазный")]
		Single = 1,
		/// <summary>
		/// Трёхфазный
		/// </summary>
		[System.ComponentModel.Description("Трёхфазный")]
		Three = 2
	}
	/// <summary>
	/// Возможности оборудования.
	/// Битовая маска, одно оборудование может иметь одновременно значения из нескольких полей перечисления.
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum EquipmentCapabilities : byte
	{
		/// <summary>
		/// Прочее оборудование
		/// </summary>
		[System.ComponentModel.Description("Прочее оборудование")]
		Other = 0,
		/// <summary>
		/// Средство измерения
		/// </summary>
		[System.ComponentModel.Description("Средство измерения")]
		Gauge = 0x1,
		/// <summary>
		/// Коммуникационное оборудование
		/// </summary>
		[System.ComponentModel.Description("Коммуникационное оборудование")]
		CommunicationDevice = 0x2,
		/// <summary>
		/// Регулятор
		/// </summary>
		[System.ComponentModel.Description("Регулятор")]
		Regulator = 0x4,
		/// <summary>
		/// Сигнализация
		/// </summary>
		[System.ComponentModel.Description("Сигнализация")]
		Signaling = 0x8,
		/// <summary>
		/// УСПД
		/// </summary>
		[System.ComponentModel.Description("УСПД")]
		Dct = 0x10,
	}
	/// <summary>
	/// Действия с оборудованием, сохраняемые в истории
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum EquipmentHistoryAction : byte
	{
		/// <summary>
		/// Установлено на объекте
		/// </summary>
		[System.ComponentModel.Description("Установлено на объекте")]
		InstalledToNode = 1,
		/// <summary>
		/// Снято с объекта
		/// </summary>
		[System.ComponentModel.Description("Снято с объекта")]
		RemovedFromNode = 2,
		/// <summary>
		/// Установлено в качестве устройства для съёма данных
		/// </summary>
		[System.ComponentModel.Description("Установлено в качестве устройства для съёма данных")]
		InstalledAsPollDevice = 3,
		/// <summary>
		/// Не используется как устройство для съёма данных
		/// </summary>
		[System.ComponentModel.Description("Не используется как устройство для съёма данных")]
		RemovedAsPollDevice = 4,
		/// <summary>
		/// Поверено (изменена дата следующей поверки)
		/// </summary>
		[System.ComponentModel.Description("Поверено (изменена дата следующей поверки)")]
		CalibrationRescheduled = 5,
		/// <summary>
		/// Установлено как датчик
		/// </summary>
		[System.ComponentModel.Description("Установлено как датчик")]
		InstalledAsSensor = 6,
		/// <summary>
		/// Установлено в качестве счётчика
		/// </summary>
		[System.ComponentModel.Description("Установлено в качестве счётчика")]
		InstalledAsCounter = 7,
		/// <summary>
		/// Не используется как счётчик
		/// </summary>
		[System.ComponentModel.Description("Не используется как счётчик")]
		RemovedAsCounter = 8,
	}
	/// <summary>
	/// Категория ошибки
	/// </summary>
	public enum ErrorCategory
	{
		/// <summary>Нет ошибки.</summary>
		None = 0,
		/// <summary>Объект не найден.</summary>
		ItemNotFound = 1,
		/// <summary>Отказано в доступе для работы с объектом.</summary>
		ItemAccessDenied,
		/// <summary>Объект находится в недоступном подразделении.</summary>
		ItemInaccessibleDivision,
		/// <summary>Отказано в доступе для выполнения действия.</summary>
		AccessDenied,
		/// <summary>Отказано в выполнении операции из-за неверных параметров.</summary>
		InvalidParameters,
		/// <summary>Отказано в выполнении операции из-за нарушения целостности данных.</summary>
		ConstraintViolation,
		/// <summary>Отказано в выполнении операции из-за конфликта с лицензией.</summary>
		LicenseViolation,
		/// <summary>Ошибка в выполнении выражения.</summary>
		ExpressionError,
		/// <summary>Отказано в выполнении операции из-за состояния объекта.</summary>
		InvalidState,
		/// <summary>Отказано в выполнении операции из-за уровня доступа.</summary>
		UserLevel,
		/// <summary>Операция не поддерживается для объекта.</summary>
		ItemOperationNotSupported,
		/// <summary>Ошибка отсутствия авторизованного пользователя.</summary>
		System = 1000,
		/// <summary>Ошибки авторизации.</summary>
		Authorization = 10001,
	}
	/// <summary>
	/// Возможности управления потоком данных
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum FlowControl : byte
	{
		/// <summary>
		/// Неизвестен
		/// </summary>
		[System.ComponentModel.Description("Неизвестен")]
		None = 0,
		/// <summary>
		/// Отсутствует
		/// </summary>
		[System.ComponentModel.Description("Отсутствует")]
		Off = 1,
		/// <summary>
		/// Программное
		/// </summary>
		[System.ComponentModel.Description("Программное")]
		XonXoff = 2,
		/// <summary>
		/// Аппаратное
		/// </summary>
		[System.ComponentModel.Description("Аппаратное")]
		Hardware = 4
	}
	/// <summary>
	/// Тип периодичности расписания
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum FrequencyType : byte
	{
		/// <summary>
		/// Не задано.
		/// </summary>
		None = 0,
		/// <summary>
		/// Ежесуточно.
		/// </summary>
		EveryDay = 4,
		/// <summary>
		/// Еженедельно
		/// </summary>
		EveryWeek = 8,
		/// <summary>
		/// Ежемесячно
		/// </summary>
		EveryMonth = 16,
		/// <summary>
		/// В определённые дни
		/// </summary>
		SpecificDays = 32
	}
	/// <summary>
	/// Тип подключения СО
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum HeatSystemConnectionType
	{
		/// <summary>Не подключено.</summary>
		[System.ComponentModel.Description("Не подключено")]
		None,
		/// <summary>Непосредственное.</summary>
		[System.ComponentModel.Description("Непосредственное")]
		Direct,
		/// <summary>Зависимое.</summary>
		[System.ComponentModel.Description("Зависимое")]
		Dependent,
		/// <summary>Независимое.</summary>
		[System.ComponentModel.Description("Независимое")]
		Independent,
	}

	/// <summary>
	/// Типы праздничных дней.
	/// </summary>
	public enum HolidayType
	{
		/// <summary>
		/// Государственный выходной.
		/// </summary>
		Holiday = 0,
		/// <summary>
		/// Государственный, но перенесённый выходной.
		/// </summary>
		MovedHoliday = 1,
		/// <summary>
		/// Предпраздничный день.
		/// </summary>
		HalfHoliday = 2,
		/// <summary>
		/// Государственный, но рабочий день (перенесённый с выходного).
		/// </summary>
		WorkingDay = 3
	}

	/// <summary>
	/// Метод отображения рабочего давления на точке измерения
	/// </summary>
	public enum MeasurePointDisplayPressureType : byte
	{
		/// <summary>Исходя из прав объекта.</summary>
		Default = 0,
		/// <summary>Замеренное.</summary>
		Measured = 1,
	}

	/// <summary>
	/// Состояние точки измерения
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum MeasurePointState : byte
	{
		/// <summary>
		/// Неизвестно
		/// </summary>
		[System.ComponentModel.Description("Неизвестно")]
		None = 4,
		/// <summary>
		/// Норма
		/// </summary>
		[System.ComponentModel.Description("Норма")]
		Normal = 1,
		/// <summary>
		/// Предупреждение
		/// </summary>
		[System.ComponentModel.Description("Предупреждение")]
		Warning = 2,
		/// <summary>
		/// Ошибка
		/// </summary>
		[System.ComponentModel.Description("Ошибка")]
		Error = 3,
		/// <summary>
		/// Нет данных 
		/// </summary>
		[System.ComponentModel.Description("Нет данных ")]
		NoData = 0
	}

	/// <summary>
	/// Тип точки измерения (групповые/обычные)
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum MeasurePointType : byte
	{
		/// <summary> Обычная.</summary>
		Regular = 0,
		/// <summary> Общедомовая.</summary>
		Communal,
	}

	/// <summary>
	/// Использование главного сетевого адреса.
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum NetworkAddressUsage : byte
	{
		/// <summary>Не используется</summary>
		[System.ComponentModel.Description("Не используется")]
		None = 0,
		/// <summary>Равен серийному номеру</summary>
		[System.ComponentModel.Description("Равен серийному номеру")]
		UseSerialNumber,
		/// <summary>Должен быть указан</summary>
		[System.ComponentModel.Description("Должен быть указан")]
		Required,
		/// <summary>Может быть пустой строкой</summary>
		[System.ComponentModel.Description("Может быть пустой строкой")]
		MayBeEmpty,
		/// <summary>Должен быть указан, или может использоваться вторичная адресация по серийному номеру</summary>
		[System.ComponentModel.Description("Должен быть указан, или может использоваться вторичная адресация по серийному номеру")]
		RequiredMayUseSerial,
	}

	/// <summary>
	/// Состояние задания в плане обхода
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum NodeJobState : byte
	{
		/// <summary>Запланирована.</summary>
		[System.ComponentModel.Description("Запланирована")]
		Assigned = 0,
		/// <summary>Выполнена.</summary>
		[System.ComponentModel.Description("Выполнена")]
		Completed,
		/// <summary>Просрочена.</summary>
		[System.ComponentModel.Description("Просрочена")]
		Overdue
	}

	/// <summary>
	/// Возможные состояния сигнализации
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum NodeSignalingState : byte
	{
		/// <summary>Не известно или не определено.</summary>
		Unknown = 0,
		/// <summary>Установлено.</summary>
		Set,
		/// <summary>Не установлено.</summary>
		Unset,
	}

	/// <summary>
	/// Состояние точки учета
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum NodeState : byte
	{
		/// <summary>
		/// Неизвестно
		/// </summary>
[LocalizedDescription("Неизвестно", "NodeState_None", typeof(Messages))]
		None = 4,
		/// <summary>
		/// Норма
		/// </summary>
[LocalizedDescription("Норма", "NodeState_Normal", typeof(Messages))]
		Normal = 1,
		/// <summary>
		/// Предупреждение
		/// </summary>
[LocalizedDescription("Предупреждение", "NodeState_Warning", typeof(Messages))]
		Warning = 2,
		/// <summary>
		/// Ошибка
		/// </summary>
[LocalizedDescription("Ошибка", "NodeState_Error", typeof(Messages))]
		Error = 3,
		/// <summary>
		/// Нет данных
		/// </summary>
		[System.ComponentModel.Description("Нет данных")]
		NoData = 0
	}
	/// <summary>
	/// Типы обеъктов мониторинга
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum NodeType : byte
	{
		/// <summary>Не задан.</summary>
		[System.ComponentModel.Description("Не задан")]
		None = 0,
		/// <summary> Объект учета.</summary>
		[System.ComponentModel.Description("Объект учета")]
		Node,
		/// <summary>Жилой дом.</summary>
		[System.ComponentModel.Description("Жилой дом")]
		House,
		/// <summary>Источник.</summary>
		[System.ComponentModel.Description("Источник")]
		PowerSource
	}
	/// <summary>
	/// Четность (тип проверки на четность)
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum Parity : byte
	{
		/// <summary>
		/// Не определено
		/// </summary>
		[System.ComponentModel.Description("Не определено")]
		None = 0,
		/// <summary>
		/// None
		/// </summary>
		[System.ComponentModel.Description("None")]
		NotSet = 1,
		/// <summary>
		/// Odd
		/// </summary>
		[System.ComponentModel.Description("Odd")]
		Odd = 2,
		/// <summary>
		/// Even
		/// </summary>
		[System.ComponentModel.Description("Even")]
		Even = 4,
		/// <summary>
		/// Mark
		/// </summary>
		[System.ComponentModel.Description("Mark")]
		Mark = 8,
		/// <summary>
		/// Space
		/// </summary>
		[System.ComponentModel.Description("Space")]
		Space = 16
	}
	/// <summary>
	/// Виды ресурсов
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum ResourceKind
	{
		/// <summary>
		/// Не задан.
		/// </summary>
		None = 0x0,
		/// <summary>
		/// Вода.
		/// </summary>
		[WaterResourceKind]
		Water = 0x1,
		/// <summary>
		/// Электроэнергия.
		/// </summary>
		[ElectricityResourceKind()]
		Electricity = 0x2,
		/// <summary>
		/// Газ
		/// </summary>
		[GasResourceKind()]
		Gas = 0x4,
	}

	/// <summary>
	/// Сезон
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum Season : byte
	{
		None = 0,

		/// <summary>
		/// Летний сезон
		/// </summary>
		[System.ComponentModel.Description("Летний")]
		Summer = 0x1,

		/// <summary>
		/// Зимний сезон
		/// </summary>
		[System.ComponentModel.Description("Зимний")]
		Winter = 0x2,

		/// <summary>
		/// Межсезонье
		/// </summary>
		[System.ComponentModel.Description("Межсезонье")]
		Demiseason = 0x4
	}

	/// <summary>
	/// Тип серверного скрипта.
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum ServerScriptType
	{
		/// <summary>
		/// Скрипт начала работы
		/// </summary>
		OnStart = 0x1,
		/// <summary>
		/// Скрипт перед диагностикой объекта.
		/// </summary>
		PrepareIncident = 0x2
	}

	/// <summary>
	/// Количество стоповых битов
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum StopBits : byte
	{
		/// <summary>
		/// Не определено
		/// </summary>
		[System.ComponentModel.Description("Не определено")]
		None = 0,
		/// <summary>
		/// 1
		/// </summary>
		[System.ComponentModel.Description("1")]
		One = 1,
		/// <summary>
		/// 1.5
		/// </summary>
		[System.ComponentModel.Description("1.5")]
		OnePointFive = 2,
		/// <summary>
		/// 2
		/// </summary>
		[System.ComponentModel.Description("2")]
		Two = 4
	}

	/// <summary>
	/// Типы видов коммуникаций
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum SystemType : byte
	{
		/// <summary>
		/// Не определено
		/// </summary>
[LocalizedDescription("Не определено", "SystemType_None", typeof(Messages))]
		None = 0,
		/// <summary>
		/// Теплоснабжение
		/// </summary>
[LocalizedDescription("Теплоснабжение", "SystemType_Heat", typeof(Messages))]
		Heat = 0x1,
		/// <summary>
		/// ГВС
		/// </summary>
[LocalizedDescription("ГВС", "SystemType_HotWater", typeof(Messages))]
		HotWater = 0x2,
		/// <summary>
		/// ХВС
		/// </summary>
[LocalizedDescription("ХВС", "SystemType_ColdWater", typeof(Messages))]
		ColdWater = 0x4,
		/// <summary>
		/// Пароснабжение
		/// </summary>
[LocalizedDescription("Пароснабжение", "SystemType_Steam", typeof(Messages))]
		Steam = 0x8,
		/// <summary>
		/// Газоснабжение
		/// </summary>
[LocalizedDescription("Газоснабжение", "SystemType_Gas", typeof(Messages))]
		Gas = 0x10,
		/// <summary>
		/// Электроснабжение
		/// </summary>
[LocalizedDescription("Электроснабжение", "SystemType_Electricity", typeof(Messages))]
		Electricity = 0x20,
		/// <summary>
		/// Водоотведение
		/// </summary>
[LocalizedDescription("Водоотведение", "SystemType_Sewage", typeof(Messages))]
		Sewage = 0x40,
		/// <summary>
		/// Регулирование
		/// </summary>
		[System.ComponentModel.Description("Регулирование")]
		Control = 0x80
	}
	/// <summary>
	/// Типы хуков, куда будет отправляться массив измерений за последний час
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum WebHookType
	{
		/// <summary>
		/// Декаст облако.
		/// </summary>
		[System.ComponentModel.Description("Декаст облако")]
		DecastIot = 0x1,
	}
}
namespace Rallatro.Core.Diag
{
	/// <summary>
	/// Список категорий событий.
	/// </summary>
	public enum IncidentCategory
	{
		/// <summary>
		/// Нет категории.
		/// </summary>
		None = 0,
		/// <summary>
		/// МД.
		/// </summary>
		[System.ComponentModel.Description("Метрологический диапазон")]
		MetrologyRange,
		/// <summary>
		/// ОР.
		/// </summary>
		[System.ComponentModel.Description("Рабочий режим")]
		OperatingMode,
		/// <summary>
		/// СРП.
		/// </summary>
		[System.ComponentModel.Description("Суточный режим потребления")]
		DayMode,
		/// <summary>
		/// у/п.
		/// </summary>
		[System.ComponentModel.Description("Утечки/порывы")]
		Leaks,
		/// <summary>
		/// РЭ.
		/// </summary>
		[System.ComponentModel.Description("Режим эксплуатации")]
		ExploitationMode,
		/// <summary>
		/// ДИ.
		/// </summary>
		[System.ComponentModel.Description("Превышение договорных/лимитных нагрузок")]
		ContractLoads,
		/// <summary>
		/// ОтСС.
		/// </summary>
		[System.ComponentModel.Description("Отклонение от среднесуточного потребления")]
		DayDeviation,
		/// <summary>
		/// ДО.
		/// </summary>
		[System.ComponentModel.Description("Диагностика оборудования")]
		Equipment,
		/// <summary>
		/// Настраиваемые формулы.
		/// </summary>
		[System.ComponentModel.Description("Пользовательские формулы")]
		Custom,
		/// <summary>
		/// Сигнализация.
		/// </summary>
		[System.ComponentModel.Description("Сигнализация.")]
		Signaling,
		/// <summary>
		/// Соблюдение температурного графика.
		/// </summary>
		[System.ComponentModel.Description("Соблюдение температурного графика")]
		TemperatureCompliance,
		/// <summary>
		/// Диагностика расхода в помещении.
		/// </summary>
		[System.ComponentModel.Description("Диагностика расхода в помещении")]
		Room,
		/// <summary>
		/// Небаланс источника.
		/// </summary>
		[System.ComponentModel.Description("Небаланс источника")]
		PowerSourceImbalance
	}
}
namespace Rallatro.Core.Diagrams
{
	/// <summary>
	/// Тип отображения значения
	/// </summary>
	/// <remarks>
	/// Should correspond to underlying db Enum.
	/// </remarks>
	public enum DiagramShowValueType
	{
		/// <summary>
		/// По умолчанию
		/// </summary>
		[System.ComponentModel.Description("По умолчанию")]
		Default = 0,
		/// <summary>
		/// Показывать значение
		/// </summary>
		[System.ComponentModel.Description("Показывать значение")]
		IsShow = 1,
		/// <summary>
		/// Не показывать значение
		/// </summary>
		[System.ComponentModel.Description("Не показывать значение")]
		IsHide = 2
	}
}
namespace Rallatro.Core.Hardware
{
	/// <summary>
	/// Тип данных ячейки
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum CellDataType : byte
	{
		/// <summary>
		/// Не определён
		/// </summary>
		[System.ComponentModel.Description("Не определён")]
		None = 0,
		/// <summary>
		/// Int32
		/// </summary>
		[System.ComponentModel.Description("Int32")]
		Int32,
		/// <summary>
		/// UInt32
		/// </summary>
		[System.ComponentModel.Description("UInt32")]
		UInt32,
		/// <summary>
		/// Float
		/// </summary>
		[System.ComponentModel.Description("Float")]
		Float,
	}
}
namespace Rallatro.Core.Hardware.Modbus
{
	public enum DataByteOrder
	{
		[System.ComponentModel.Description("Младшим байтом вперёд")]
		LoFirst,
		[System.ComponentModel.Description("Старшим байтом вперёд")]
		HiFirst,
		[System.ComponentModel.Description("Младшим регистром вперёд, старшим байтом вперёд")]
		LoRegisterFirstHiByteFirst,
	}
	public enum ModbusRegisterType
	{
		[System.ComponentModel.Description("Holding register")]
		Holding,
		[System.ComponentModel.Description("Input register")]
		Input,
	}

	/// <summary>
	/// Тип данных регистра Modbus
	/// </summary>
	public enum RegisterDataType
	{
		[System.ComponentModel.Description("UInt16")]
		UInt16,
		[System.ComponentModel.Description("UInt24")]
		UInt24,
		[System.ComponentModel.Description("UInt32")]
		UInt32,
		[System.ComponentModel.Description("UInt48")]
		UInt48,
		[System.ComponentModel.Description("UInt64")]
		UInt64,

		[System.ComponentModel.Description("Int16")]
		Int16,
		[System.ComponentModel.Description("Int24")]
		Int24,
		[System.ComponentModel.Description("Int32")]
		Int32,
		[System.ComponentModel.Description("Int48")]
		Int48,
		[System.ComponentModel.Description("Int64")]
		Int64,

		[System.ComponentModel.Description("Single")]
		Single,
		[System.ComponentModel.Description("Double")]
		Double,
	}
}
namespace Rallatro.Core.Inventory.Files
{
	/// <summary>
	/// Теги системных файлов.
	/// </summary>
	public enum SystemFileTag
	{
		/// <summary>
		/// Файлы объекта.
		/// </summary>
		NodeFile = 1,
		/// <summary>
		/// Файлы плана обхода.
		/// </summary>
		NodeJobFile = 2,
		/// <summary>
		/// Файл печатного представления в PDF отчетов с архива данных.
		/// </summary>
		PrepareReport = 3,
	}
}
namespace Rallatro.Core.Messaging
{
	/// <summary>
	/// Тип токена мессенджера
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum MessengerTokenType
	{
		/// <summary>
		/// FCM.
		/// </summary>
		Fcm = 1,
		/// <summary>
		/// Токен для идентификации в Telegram боте
		/// </summary>
		Telegram = 2,
		/// <summary>
		/// Web push.
		/// </summary>
		WebPush = 3,
	}
}
namespace Rallatro.Core.Reporting
{
	/// <summary>
	/// Типы движков отчётов.
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	public enum ReportingEngine
	{
		/// <summary>
		/// DevExpress.
		/// </summary>
		DevExpress = 0,
		/// <summary>
		/// FastReport.
		/// </summary>
		FastReport = 1
	}
}
namespace Rallatro.Data
{
	/// <summary>
	/// Битовая маска, хранящая информацию об атрибутах записи об одном часовом измерении
	/// </summary>
	/// <remarks>
	/// Values must have backing values in EF model.
	/// </remarks>
	[Flags]
	public enum ConsumptionRecordAttributes : byte
	{
		None = 0,
		/// <summary>
		/// Данные пришли внешним путём (из другой системы, не установлены системой, а извне)
		/// </summary>
		ExternalData = 0x1,
		/// <summary>
		/// Данные были неполными в архиве
		/// </summary>
		IncompleteData = 0x2,
		/// <summary>
		/// Данные были вычислены на основе итоговых значений счётчика
		/// </summary>
		CalculatedByDeviceTotals = 0x8,
		/// <summary>
		/// Данные отсутствовали в архиве счётчика
		/// </summary>
		MissingInDevice = 0x10,
	}
}
