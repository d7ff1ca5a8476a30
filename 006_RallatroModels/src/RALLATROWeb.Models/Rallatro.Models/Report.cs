using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Models.Annotations;
using Rallatro.Reports;

namespace Rallatro.Models
{
    /// <summary>
    /// Defines concrete report for the given report template.
    /// </summary>
    [DocIgnore]
    [Table("Report")]
    public class Report : IUniqueObject
    {
        /// <summary>
        /// Unique identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Report title.
        /// </summary>
        [Required]
        public string Title { get; set; }

        public bool IsSystem { get; set; }

        /// <summary>
        /// The column name comes from nameof the ReportEntity type, not from the property name
        /// Entity, so renaming the enum type renames the column.
        /// </summary>
        [Column(nameof(ReportEntity))]
        public ReportEntity Entity { get; set; }

        public ReportType ReportType { get; set; }

        /// <summary>
        /// Acts are ReportType.Act plus every type whose value lies between RaisingOn and
        /// RepeatedPermitForNode inclusive. Reordering or inserting enum members changes this set.
        /// </summary>
        [NotMapped]
        public bool IsAct => ReportType == ReportType.Act ||
                             (ReportType >= ReportType.RaisingOn && ReportType <= ReportType.RepeatedPermitForNode);

        /// <summary>
        /// Foreign key to <see cref="ReportTemplate.Id" /> of record of type <see cref="ReportTemplate" />
        /// containing design of current report.
        /// </summary>
        public int? ReportTemplateId { get; set; }

        public string FileNameFormat { get; set; }

        /// <summary>
        /// Report design.
        /// </summary>
        [NotMapped]
        public ReportTemplate Template { get; set; }

        /// <summary>
        /// <see cref="ReportParameter"/> objects collection related to current <see cref="Report"/> object.
        /// </summary>
        [NotMapped]
        public ReportParameter[] ReportParameters { get; set; }

        public override string ToString() { return Title; }
    }
}
