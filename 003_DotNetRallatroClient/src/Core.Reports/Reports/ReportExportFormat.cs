using System.ComponentModel;

namespace Rallatro.Reports;

/// <summary>
/// Формат выходных файлов отчетов.
/// </summary>
public enum ReportExportFormat : byte
{
    /// <summary>
    /// Portable Document Format (pdf).
    /// </summary>
    [Description("Portable Document Format (pdf)")]
    Pdf,

    /// <summary>
    /// Форматированный текст (rtf).
    /// </summary>
    [Description("Форматированный текст (rtf)")]
    Rtf,

    /// <summary>
    /// Книга Excel (xlsx).
    /// </summary>
    [Description("Книга Excel (xlsx)")]
    Xlsx,

    /// <summary>
    /// Текстовый документ (csv).
    /// </summary>
    [Description("Текстовый документ (csv)")]
    Csv,

    /// <summary>
    /// Книга Excel 97-2003 (xls).
    /// </summary>
    [Description("Книга Excel 97-2003 (xls)")]
    Xls,

    /// <summary>
    /// Формат гипертекстовой разметки (html).
    /// </summary>
    [Description("Формат гипертекстовой разметки (html)")]
    Html
}
