using System;
using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Тип источника даннах для вывода в отчет.
    /// </summary>
    [Flags]
    public enum ReportDataSourceType
    {
        /// <summary>
        /// Источник данных не задан.
        /// </summary>
        None = 0,

        /// <summary>
        /// Параметры точки учета.
        /// </summary>
        [DescriptionAttribute("Параметры точки учета")] 
        MeasurePoint = 0x0001,

        /// <summary>
        /// Интеграторы на начало и конец периода.
        /// </summary>
        [DescriptionAttribute("Показания счетчиков")] 
        TotalsStartEnd = 0x0004,

        /// <summary>
        /// Годовой архив.
        /// </summary>
        [DescriptionAttribute("Архив годовой")] 
        Year = 0x0008,

        /// <summary>
        /// Квартальный архив.
        /// </summary>
        [DescriptionAttribute("Архив квартальный")] 
        Quarter = 0x0010,

        /// <summary>
        /// Месячный архив.
        /// </summary>
        [DescriptionAttribute("Архив месячный")] 
        Month = 0x0020,

        /// <summary>
        /// Суточный архив.
        /// </summary>
        [DescriptionAttribute("Архив суточный")] 
        Day = 0x0040,

        /// <summary>
        /// Часовой архив.
        /// </summary>
        [DescriptionAttribute("Архив часовой")] 
        Hour = 0x0080,

        /// <summary>
        /// Диапазоны измерений.
        /// </summary>
        [DescriptionAttribute("Диапазоны измерений")] 
        Range = 0x0100,

        /// <summary>
        /// Данные по точке учета.
        /// </summary>
        [DescriptionAttribute("Данные по точкам учета")] 
        MeasurePointSummary = 0x200,

        /// <summary>
        /// Объекты учета.
        /// </summary>
        [DescriptionAttribute("Объекты")] 
        Nodes = 0x0400,

        /// <summary>
        /// Параметры объекта учета.
        /// </summary>
        [DescriptionAttribute("Параметры объекта учета")] 
        Node = 0x1000,

        /// <summary>
        /// Параметры всех точек учета объекта учета.
        /// </summary>
        [DescriptionAttribute("Параметры всех точек учета принадлежщих объекту учета")] 
        NodeMeasurePoints = 0x2000,

        /// <summary>
        /// Данные потребления по всем точкам учета объекта учета.
        /// </summary>
        [DescriptionAttribute("Данные потребления по всем точкам учета принадлежщим объекту учета")] 
        NodeConsumption = 0x4000,

        /// <summary>
        /// Потребление и нагрузки.
        /// </summary>
        [DescriptionAttribute("Потребление и нагрузки")] 
        NodeSummary = 0x8000,

        /// <summary>
        /// Датчики.
        /// </summary>
        [DescriptionAttribute("Датчики")]
        Sensors = 0x10000,

        /// <summary>
        /// Устройства.
        /// </summary>
        [DescriptionAttribute("Устройство")] 
        Device = 0x20000,

        /// <summary>
        /// Профиль мощности.
        /// </summary>
        [DescriptionAttribute("Профиль электрической мощности")] 
        ElectricPower = 0x40000,

        /// <summary>
        /// Архив интеграторов.
        /// </summary>
        [DescriptionAttribute("Архив интеграторов")] 
        Totals = 0x80000,

        /// <summary>
        /// Потребления текущего и предыдущего месяца рассчитанные по среднесуточным значениям
        /// </summary>
        [DescriptionAttribute("Потребления текущего и предыдущего месяца рассчитанные по среднесуточным значениям")] 
        EstimatedConsumption = 0x100000,

        /// <summary>
        /// Общие параметры системы.
        /// </summary>
        [DescriptionAttribute("Параметры системы")] 
        SystemCommon = 0x200000,

        /// <summary>
        /// Критические события
        /// </summary>
        [DescriptionAttribute("Критические события")] 
        CriticalEvents = 0x400000,

        /// <summary>
        /// Последние потребления за месяц и полмесяца
        /// </summary>
        [DescriptionAttribute("Последние потребления")] 
        LastConsumption = 0x800000,

        /// <summary>
        /// Среднедневные значения
        /// </summary>
        [DescriptionAttribute("Среднесуточные значения")] 
        AvgDayValues = 0x1000000,

        /// <summary>
        /// Суммарные потребления за отчетный период
        /// </summary>
        [DescriptionAttribute("Суммарные потребления за отчетный период")] 
        SummaryConsumption = 0x2000000,
        
        /// <summary>
        /// Потребления за время отсутствия данных в конце отчетного периода
        /// </summary>
         [DescriptionAttribute("Потребления за время отсутствия данных в конце отчетного периода")] 
        WithoutDataConsumption = 0x4000000,

        /// <summary>
        /// Потребления за время действия НС
        /// </summary>
        [DescriptionAttribute("Потребления за время действия НС")]
        ContingencyConsumption = 0x8000000,

        /// <summary>
        /// База настроек
        /// </summary>
        [DescriptionAttribute("База настроек")]
        DeviceConfigParam = 0x10000000 
    }
}
