/*
 * Holds two V1 interop payloads. Editable equipment details keep the comment and seal number as
 * empty strings rather than null, and every node-list filter value is nullable.
 */
using Rallatro.Core;
using Rallatro.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop.V1
{
    public class EditEquipmentParameters
    {
        public DateTime? LastCalibrationDate { get; set; }

        public DateTime? ScheduledCalibrationDate { get; set; }

        public string Comment { get; set; } = string.Empty;

        public string SealNumber { get; set; } = string.Empty;
    }

    public class GetNodeListFilterParameters
    {
        public int? NodeGroupId { get; set; }

        public NodeType? NodeType { get; set; }

        public Guid? FiasId { get; set; }
    }
}
