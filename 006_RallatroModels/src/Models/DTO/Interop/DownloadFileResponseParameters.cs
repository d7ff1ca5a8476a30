/*
 * Response that pairs a file model with a download key string.
 */
using Rallatro.Models;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class DownloadFileResponseParameters
    {
        public File File { get; set; }
        public string DownloadKey { get; set; }
    }
}
