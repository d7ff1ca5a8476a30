/*
 * Describes a temporary file to download by name and key, together with its length.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class DownloadTemporaryFileResponseParameters
    {
        [Required]
        public string FileName { get; set; }

        public string DownloadKey { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays 0 until assigned.
        /// </summary>
        public long FileLength { get; set; }

        public DownloadTemporaryFileResponseParameters(string fileName, string downloadKey)
        {
            this.FileName = fileName;
            this.DownloadKey = downloadKey;
        }
    }
}
