/*
 * Declares a 64-bit flag set in which each member other than None owns exactly one bit, from bit 0
 * (MeasurePoint) up to bit 61 (CorrectedTotals), each naming one kind of data, archive or
 * parameter block with display text in a Description attribute. Per its summary, a combined mask
 * marks which business methods have to run. A mask is built with | and tested with & or HasFlag,
 * e.g. MeasurePoint | Day | Hour = 0x01 + 0x40 + 0x80 = 0xC1.
 */
using System;
using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Применяется для определения необходимости выполнения определенных бизнес-методов
    /// </summary>
    [Flags]
    public enum DataSourceMask: long
    {
        /// <summary>
        /// None is zero and shares no bit with any member, so HasFlag(None) is true for every value
        /// and cannot test for an empty mask; compare with None directly instead.
        /// </summary>
        None = 0x00,
        [Description("Параметры точки учета")]
        MeasurePoint = 0x01,
        [Description("Ресурсоснабжающие организации")]
        RSO = 0x02,
        /// <summary>
        /// Three members concern counter readings: this bit, 0x200000000 from the current archive
        /// and 0x400000000 for the period; they are distinct bits, so setting one does not imply
        /// the others.
        /// </summary>
        [Description("Показания счетчиков")]
        TotalsStartEnd = 0x04,
        /// <summary>
        /// The five archive depths, year through hour, take consecutive bits 3 to 7, so Year |
        /// Quarter | Month | Day | Hour equals 0xF8.
        /// </summary>
        [Description("Архив годовой")]
        Year = 0x08,
        [Description("Архив квартальный")]
        Quarter = 0x10,
        [Description("Архив месячный")]
        Month = 0x20,
        [Description("Архив суточный")]
        Day = 0x40,
        [Description("Архив часовой")]
        Hour = 0x80,
        [Description("Диапазоны измерений")]
        Range = 0x100,
        [Description("Данные по точкам учета")]
        MeasurePointSummary = 0x200,
        [Description("Объекты")]
        Nodes = 0x400,
        [Description("Атрибуты объекта учета")]
        NodeAttribute = 0x800,
        [Description("Объект учета")]
        Node = 0x1000,
        [Description("Параметры всех точек учета принадлежащих объекту учета")]
        NodeMeasurePoints = 0x2000,
        [Description("Данные потребления по всем точкам учета принадлежащим объекту учета")]
        NodeConsumption = 0x4000,
        [Description("Потребление и нагрузки")]
        NodeSummary = 0x8000,
        [Description("Датчики")]
        Sensors = 0x10000,
        [Description("Устройство")]
        Device = 0x20000,
        [Description("Профиль электрической мощности")]
        ElectricPower = 0x40000,
        [Description("Архив интеграторов")]
        Totals = 0x80000,
        [Description("Потребления текущего и предыдущего месяца рассчитанные по среднесуточным значениям")]
        EstimatedConsumption = 0x100000,
        [Description("Параметры системы")]
        SystemCommon = 0x200000,
        [Description("Критические события")]
        CriticalEvents = 0x400000,
        [Description("Последние потребления")]
        LastConsumption = 0x800000,
        [Description("Среднесуточные значения")]
        AvgDayValues = 0x1000000,
        [Description("Суммарные потребления за отчетный период")]
        SummaryConsumption = 0x2000000,
        [Description("Потребления за время отсутствия данных в конце отчетного периода")]
        WithoutDataConsumption = 0x4000000,
        [Description("Потребления за время действия НС")]
        ContingencyConsumption = 0x8000000,
        [Description("База настроек")]
        DeviceConfigParam = 0x10000000,
        [Description("Атрибуты точки учета")]
        MeasurePointAttribute = 0x20000000,
        [Description("Архив событий устройства")]
        DeviceEvent = 0x40000000,
        /// <summary>
        /// From this bit on the values exceed the int range; 0x80000000 is 2147483648, which fits
        /// and stays positive only because the underlying type is long.
        /// </summary>
        [Description("Архив ошибок точки учета")]
        DeviceError = 0x80000000,
        /// <summary>
        /// Bit 32 and above: any code that stores or passes the mask has to keep all 64 bits, since
        /// narrowing to int would drop this member and every later one.
        /// </summary>
        [Description("Вариант исполнения")]
        DeviceModelModification = 0x100000000,
        [Description("Интеграторы из архива текущих")]
        TotalsStartEndArchiveCurrent = 0x200000000,
        [Description("Показания")]
        TotalsStartEndPeriod = 0x400000000,
        [Description("Точки учета")]
        MeasurePointTable = 0x800000000,
        [Description("Потребление")]
        Consumption = 0x1000000000,
        [Description("Инспектор")]
        Inspector = 0x2000000000,
        [Description("Баланс масс")]
        NodeBalanceValues = 0x4000000000,
        [Description("История изменения оборудования")]
        EquipmentHistory = 0x8000000000,
        [Description("Aкт некачественного водоснабжения")]
        LowQualityWater = 0x10000000000,
        [Description("Параметры нештатной ситуации")]
        IncidentParameters = 0x20000000000,
        [Description("Количество нештатных ситуаций по типам")]
        IncidentCount = 0x40000000000,
        [Description("Свод по лицевым счетам")]
        HouseBalance = 0x80000000000,
        [Description("Договорные нагрузки для нежилых помещений")]
        ContractLoads = 0x100000000000,
        [Description("Параметры оборудования")]
        Equipment = 0x200000000000,
        [Description("Параметры модели оборудования")]
        EquipmentModel = 0x400000000000,
        [Description("Вариант исполнения модели оборудования")]
        EquipmentModelModification = 0x800000000000,
        [Description("Последние показания интеграторов")]
        LastTotals = 0x1000000000000,
        [Description("Коммуникационное оборудование (модем)")]
        ComDevice = 0x2000000000000,
        [Description("Порт опроса")]
        PollPort = 0x4000000000000,
        [Description("Опрос оборудования")]
        PollSettings = 0x8000000000000,

        [Description("Последние считанные параметры оборудования")]
        EquipmentLastReadParameters = 0x10000000000000,

        [Description("Сравнение потребления точки учета за два периода")]
        CompareMeasurePontConsumptionParameters = 0x20000000000000,

        [Description("Сравнение потребления объекта учета за два периода")]
        CompareNodeConsumptionParameters = 0x40000000000000,

        [Description("Единицы измерения")]
        Units = 0x80000000000000,

        [Description("Нормативные месячные температуры для территории")]
        MonthStdTemperatures = 0x100000000000000,

        [Description("Стандартные коды ошибок")]
        GeneralErrors = 0x200000000000000,

        [Description("Отображаемые параметры")]
        SelectedParams = 0x400000000000000,

        [Description("Иерархия")]
        Hierarchy = 0x800000000000000,

        [Description("Атрибуты модели оборудования")]
        EquipmentModelAttribute = 0x1000000000000000,

        /// <summary>
        /// CorrectedTotals is bit 61, leaving bits 62 and 63 free; bit 63 (0x8000000000000000) is
        /// the sign bit of long, so a member there would need an unchecked cast and would make the
        /// mask negative.
        /// </summary>
        [Description("Скорректированные интеграторы")]
        CorrectedTotals = 0x2000000000000000,
    }
}
