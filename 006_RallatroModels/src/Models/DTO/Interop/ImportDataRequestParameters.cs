/*
 * Import request that carries the raw data as a required byte array.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class ImportDataRequestParameters
    {
        [Required]
        public byte[] ImportData { get; set; }
    }
}
