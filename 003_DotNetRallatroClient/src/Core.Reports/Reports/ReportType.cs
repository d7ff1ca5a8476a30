using System.ComponentModel;

namespace Rallatro.Reports;

/// <summary>
/// Вид отчёта.
/// </summary>
public enum ReportType : byte
{
    /// <summary>
    /// Не определено.
    /// </summary>
    [Description("Не определено")]
    None = 0,

    /// <summary>
    /// Ведомость параметров.
    /// </summary>
    [Description("Ведомость параметров")]
    ParametersSheet = 1,

    /// <summary>
    /// Акт.
    /// </summary>
    [Description("Акт")]
    Act = 2,

    /// <summary>
    /// Сводный отчёт.
    /// </summary>
    [Description("Сводный отчет")]
    Summary = 3,

    /// <summary>
    /// Параметры потребления на аспекте Точки Учета.
    /// </summary>
    [Description("Параметры потребления по точкам учета")]
    MeasurePointConsumptionParameters = 4,
        
    /// <summary>
    /// Балансовый на аспекте Дома.
    /// </summary>
    [Description("Балансовый по дому")]
    Balance = 5,

    /// <summary>
    /// Фиксированный набор объектов учета.
    /// </summary>
    [Description("Фиксированный набор объектов")]
    FixedNodes = 6,

    /// <summary>
    /// Сводный по квартирным точкам учета дома.
    /// </summary>
    [Description("Сводный по квартирным точкам учета дома")]
    CommunalMeasurePointSummary = 7,

    /// <summary>
    /// Состояние системы учета энергоресурсов.
    /// </summary>
    [Description("Состояние системы")]
    SystemState = 8,

    /// <summary>
    /// Паспорт Объекта Учета.
    /// </summary>
    [Description("Паспорт объекта учета")]
    NodePassport = 9,

    /// <summary>
    /// Баланс для Балансовой группы.
    /// </summary>
    [Description("Баланс для балансовой группы")]
    BalanceGroup = 10,

    /// <summary>
    /// Отчет по работам на Объекте учета.
    /// </summary>
    [Description("Работы на объекте учета")]
    NodeJob = 11,

    /// <summary>
    /// Поверка средств измерений.
    /// </summary>
    [Description("Поверка средств измерения")]
    Calibration = 12,

    /// <summary>
    /// Наряд-Заказ на проведение работ.
    /// </summary>
    [Description("Наряд на работу")]
    WorkOrder = 13,

    /// <summary>
    /// Сводный отчет по Точкам Учета Объекта Учета.
    /// </summary>
    [Description("Сводный отчет по точкам учета объекта")]
    NodeMeasurePointSummary = 14,

    /// <summary>
    /// Отчёт по секции Объекта Учета (Балансовые группы дома).
    /// </summary>
    [Description("Отчет по секции объекта учета")]
    NodeSection = 15,

    /// <summary>
    /// Реестр сформированных отчетов по точкам учета.
    /// </summary>
    [Description("Реестр сформированных отчетов по точкам учета")]
    Register = 16,

    /// <summary>
    /// Сводный балансовый отчёт по домам.
    /// </summary>
    [Description("Сводный балансовый отчет по домам")]
    BalanceSummary = 17,

    /// <summary>
    /// Интервальный Сводный.
    /// </summary>
    [Description("Сводный интервальный")]
    SummaryInterval = 18,

    /// <summary>
    /// Сводный по оборудованию.
    /// </summary>
    [Description("Сводный по оборудованию")]
    EquipmentSummary = 19,

    /// <summary>
    /// Сводный по НС.
    /// </summary>
    [Description("Сводный по НС")]
    IncidentSummary = 20,

    /// <summary>
    /// Сравнение потребления точек учета за два периода.
    /// </summary>
    [Description("Сравнение потребления точек учета за два периода")]
    CompareMeasurePointConsumption = 21,

    /// <summary>
    /// Сравнение потребления объектов учета за два периода.
    /// </summary>
    [Description("Сравнение потребления объектов учета за два периода")]
    CompareNodeConsumption = 22,

    /// <summary>
    /// Постановка узла учета на обслуживание
    /// </summary>
    [Description("Постановка узла учета на обслуживание")]
    RaisingOn = 23,

    /// <summary>
    /// Снятие узла учета с обслуживания
    /// </summary>
    [Description("Снятие узла учета с обслуживания")]
    Dispose = 24,

    /// <summary>
    /// Повторный допуск узла учета в эксплуатацию
    /// </summary>
    [Description("Повторный допуск узла учета в эксплуатацию")]
    RepeatedPermit = 25,

    /// <summary>
    /// Выход из строя узла учета
    /// </summary>
    [Description("Выход из строя узла учета")]
    Failure = 26,

    /// <summary>
    /// Проверка узла учета
    /// </summary>
    [Description("Проверка узла учета")]
    Check = 27,

    /// <summary>
    /// Первичный допуск узла учета в эксплуатацию
    /// </summary>
    [Description("Первичный допуск узла учета в эксплуатацию")]
    FirstPermit = 28,

    /// <summary>
    /// Некачественное водоснабжение
    /// </summary>
    [Description("Некачественное водоснабжение")]
    LowQualityWater = 29,

    /// <summary>
    /// Акт некачественного ГВС
    /// </summary>
    [Description("Акт некачественного ГВС")]
    LowQualityHotWater = 30,

    /// <summary>
    /// Акт первичного допуска для объекта учета
    /// </summary>
    [Description("Акт первичного допуска для объекта учета")]
    FirstPermitForNode = 31,

    /// <summary>
    /// Акт повторного допуска для объекта учета
    /// </summary>
    [Description("Акт повторного допуска для объекта учета")]
    RepeatedPermitForNode = 32,

    /// <summary>
    /// Сводный отчет по допуску в эксплуатацию точек учета
    /// </summary>
    [Description("Сводный отчет по допуску в эксплуатацию точек учета")]
    MeasurePointSummaryAdmissionDate = 33,

    /// <summary>
    /// Сводный наряд по работам
    /// </summary>
    [Description("Сводный наряд по работам")]
    SummaryWorkOrder = 34,

    /// <summary>
    /// Сводный отчет по действиям пользователей
    /// </summary>
    [Description("Сводный отчет по действиям пользователей")]
    AccountSummaryActivity = 35,

    /// <summary>
    /// Данные отчета в формате JSON.
    /// </summary>
    [Description("Данные отчета в формате JSON")]
    Json = 36,

    /// <summary>
    /// Сводка по драйверам приборов.
    /// </summary>
    [Description("Сводка по драйверам приборов")]
    DriversSummary = 37,

    /// <summary>
    /// Отчет по энергоресурсам.
    /// </summary>
    [Description("Отчет по энергоресурсам")]
    Energy = 38,

    /// <summary>
    /// Отчет по исполнителям работ.
    /// </summary>
    [Description("Отчет по исполнителям работ")]
    Doer = 39,

    /// <summary>
    /// Отчет по жалобам.
    /// </summary>
    [Description("Отчет по жалобам")]
    Complaint = 40,

    /// <summary>
    /// Сводка по квартирным приборам учета.
    /// </summary>
    [Description("Сводка по квартирным приборам учета")]
    FlatDeviceSummary = 41,

    /// <summary>
    /// Отчет по событиям журнала.
    /// </summary>
    [Description("Отчет по событиям журнала")]
    LogEvents = 42,

    /// <summary>
    /// Все (без отбора; используется в запросах списков).
    /// </summary>
    [Description("Все")]
    All = byte.MaxValue
}
