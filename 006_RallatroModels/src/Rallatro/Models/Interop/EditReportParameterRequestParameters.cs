/*
 * New report parameter value as text; validation rejects a null or empty value.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    public class EditReportParameterRequestParameters
    {
        [Required]
        public string Value { get; set; }
    }
}
