using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Типы таблиц данных.
    /// </summary>
    public enum TableDataType 
    {
        /// <summary>
        /// Тип таблицы не задан.
        /// </summary>
        [DescriptionAttribute("")] 
        None = 0,

        /// <summary>
        /// Таблица потребления.
        /// </summary>
        [DescriptionAttribute("Потребление")] 
        Consumption = 1,

        /// <summary>
        /// Таблица показаний.
        /// </summary>
        [DescriptionAttribute("Показания")] 
        TotalsStartEnd = 2,

        /// <summary>
        /// Таблица точек учета.
        /// </summary>
        [DescriptionAttribute("Точки учета")] 
        MeasurePoint = 3,

        /// <summary>
        /// Таблица объектов учета.
        /// </summary>
        [DescriptionAttribute("Объект учета")] 
        Node = 4,

        /// <summary>
        /// Таблица небаланса масс.
        /// </summary>
        [DescriptionAttribute("Небаланс масс")] 
        Unbalance = 5,

        /// <summary>
        /// Таблица интеграторов из архива текущих.
        /// </summary>
        [DescriptionAttribute("Интеграторы из архива текущих")] 
        TotalsStartEndArchiveCurrent = 6,

        /// <summary>
        /// Таблица данных об устройствах.
        /// </summary>
        [DescriptionAttribute("Устройство")] 
        Device = 7,

        /// <summary>
        /// Таблица интеграторов в зависимости от типа архива.
        /// </summary>
        [DescriptionAttribute("Архив интеграторов")] 
        Totals = 8,

        /// <summary>
        /// Таблица диапазонов измерения
        /// </summary>
        [DescriptionAttribute("Диапазоны измерений")] 
        Range = 9,

        /// <summary>
        /// Таблица атрибутов объекта учета
        /// </summary>
        [DescriptionAttribute("Атрибуты объекта учета")] 
        Attribute = 10,
        
        /// <summary>
        /// Cуммарные потребления за отчетный период
        /// </summary>
        [DescriptionAttribute("Суммарные потребления за отчетный период")] 
        SummaryConsumption = 11,
        
        /// <summary>
        /// Среднедневные значения
        /// </summary>
        [DescriptionAttribute("Среднесуточные значения")] 
        AvgDayValues = 12,

        /// <summary>
        /// Таблица потреблений рассчитанных по среднесуточным значениям
        /// </summary>
        [DescriptionAttribute("Потребления текущего и предыдущего месяца рассчитанные по среднесуточным значениям")] 
        EstimatedConsumption = 13,

        /// <summary>
        /// Последние потребления за месяц и полмесяца
        /// </summary>
        [DescriptionAttribute("Последние потребления")] 
        LastConsumption = 14,

        /// <summary>
        /// Потребления за время отсутствия данных в конце отчетного периода
        /// </summary>
        [DescriptionAttribute("Потребления за время отсутствия данных в конце отчетного периода")] 
        WithoutDataConsumption = 15,

        /// <summary>
        /// Потребления за время действия НС
        /// </summary>
        [DescriptionAttribute("Потребления за время действия НС")]
        ContingencyConsumption = 16,

        /// <summary>
        /// Таблица c информацией о ресурсоснабжающих организациях
        /// </summary>
        [DescriptionAttribute("Ресурсоснабжающие организации")]
        RSO = 17,

        /// <summary>
        /// Таблица инспекторов
        /// </summary>
        [DescriptionAttribute("Инспектор")]
        Inspector = 18,
        /// <summary>
        /// База настроек
        /// </summary>
        [DescriptionAttribute("База настроек")]
        DeviceConfigParam = 19
    }
}
