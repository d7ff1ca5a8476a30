/*
 * Mapping row in the ReportFixedNode table that links a report template to a node by their two
 * identifiers.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    [Table("ReportFixedNode")]
    public class ReportFixedNode
    {
        public int ReportTemplateId { get; set; }
        public int NodeId { get; set; }
    }
}
