namespace Rallatro.Reports;

/// <summary>
/// Режим разбиения на файлы отчета.
/// </summary>
public enum ReportSplitMode : byte
{
    /// <summary>
    /// Разделить по разным файлам.
    /// </summary>
    DifferentFiles = 0,

    /// <summary>
    /// В одном файле.
    /// </summary>
    SingleFile = 1
}
