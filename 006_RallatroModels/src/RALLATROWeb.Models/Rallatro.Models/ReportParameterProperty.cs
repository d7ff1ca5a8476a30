using Rallatro.Common;
using Rallatro.Reports;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Defines the types of report parameter.
    /// </summary>
    [Table("ReportParameterProperty")]
    public class ReportParameterProperty
    {
        public int Id { get; set; }

        /// <summary>
        /// Validation rejects both null and an empty string for the name.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets <see cref="ReportParameterValueType"/> that defines type of relevant report parameter.
        /// </summary>
        public ReportParameterValueType ValueType { get; set; }

        /// <summary>
        /// An empty comment passes validation; only null fails.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Comment { get; set; }

        public bool IsSystem { get; set; }

        /// <summary>
        /// Gets or sets ID of <see cref="ReportType"/> which the current parameter belongs
        /// to or <see cref="ReportType.Base"/> value if the parameter doesn't belong to any type.
        /// </summary>
        public ReportType ReportType { get; set; }

        /// <summary>
        /// Gets or sets ID of <see cref="ReportEntity"/> which the current parameter belongs
        /// to or <see cref="ReportEntity.Base"/> value if the parameter doesn't belong to any type.
        /// </summary>
        public ReportEntity ReportEntity { get; set; }
    }
}
