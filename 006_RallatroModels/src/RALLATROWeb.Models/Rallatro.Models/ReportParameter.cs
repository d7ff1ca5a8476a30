using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// One stored value of a report parameter, linking a report to a parameter property. The value
    /// is always kept as a string, whatever the property's ValueType.
    /// </summary>
    [Table("ReportParameter")]
    public class ReportParameter
    {
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets value of <see cref="int"/> that stores ID of relevant report.
        /// </summary>
        public int ReportId { get; set; }

        /// <summary>
        /// Gets or sets value of <see cref="int"/> that stores ID of relevant parameter property.
        /// </summary>
        public int ReportParameterPropertyId { get; set; }

        /// <summary>
        /// Gets or sets value of <see cref="string"/> that stores value of relevant parameter property.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Value { get; set; }
    }
}
