using System.ComponentModel;

namespace Rallatro.Reports;

/// <summary>
/// Объект(ы), для которых формируется отчёт.
/// </summary>
public enum ReportEntity : byte
{
    /// <summary>
    /// Не определен.
    /// </summary>
    [Description("Не определен")]
    None,

    /// <summary>
    /// Точка учёта.
    /// </summary>
    [Description("Точка учета")]
    MeasurePoint,

    /// <summary>
    /// Объект учёта.
    /// </summary>
    [Description("Объект учета")]
    Node,

    /// <summary>
    /// Помещение.
    /// </summary>
    [Description("Помещение")]
    Room,

    /// <summary>
    /// Жилой дом.
    /// </summary>
    [Description("Жилой дом")]
    House,

    /// <summary>
    /// Устройство.
    /// </summary>
    [Description("Устройство")]
    Device,

    /// <summary>
    /// Система.
    /// </summary>
    [Description("Система")]
    System,

    /// <summary>
    /// Балансовая группа (ЦЭС, ПЭС, РЭС и т.д.).
    /// </summary>
    [Description("Балансовая группа")]
    BalanceGroup,

    /// <summary>
    /// Работы на объекте учета.
    /// </summary>
    [Description("Работы на объекте учета")]
    NodeJob,

    /// <summary>
    /// Все (без отбора; используется в запросах списков).
    /// </summary>
    [Description("Все")]
    All = byte.MaxValue
}
