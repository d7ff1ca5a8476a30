/*
 * Result of creating an export: the temporary download data, which the constructor sets and
 * validation requires, and an optional list of errors.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    /// <summary>
    /// Результат создания отчёта для последующего экспорта на клиенте
    /// </summary>
    public class GenerateExportedReportResponse
    {
        public GenerateExportedReportResponse(DownloadTemporaryFileResponseParameters download)
        {
            Download = download;
        }

        [Required]
        public DownloadTemporaryFileResponseParameters Download { get; set; }
        /// <summary>
        /// The constructor does not set Errors, so it stays null unless assigned.
        /// </summary>
        public ICollection<ResponseParameters> Errors { get; set; }
    }
}
