using Rallatro.Reports;

namespace Rallatro.Interop
{

    /// <summary>
    /// Опции экспорта отчётов
    /// </summary>
    public class ExportOptions
    {
        /// <summary>
        /// Only the output format is chosen here.
        /// </summary>
        public ReportExportFormat ExportFormat { get; set; }
    }
}
