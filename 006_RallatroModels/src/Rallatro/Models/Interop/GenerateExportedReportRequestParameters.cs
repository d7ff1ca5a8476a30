using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса создания отчёта для последующего экспорта на клиенте
    /// </summary>
    public class GenerateExportedReportRequestParameters
    {
        /// <summary>
        /// Both parts must be present: the generation settings and the export format.
        /// </summary>
        [Required]
        public BaseGenerateReportRequestParameters GenerateOptions { get; set; }

        [Required]
        public ExportOptions ExportOptions { get; set; }

    }
}
