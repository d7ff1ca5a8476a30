/*
 * Stores an incident raised for a node, optionally tied to a measure point and a piece of
 * equipment. Some properties map to columns with other names. EntityTitle and Address are not
 * stored; ToString uses them in its text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class Incident: IUniqueObject
    {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public int? MeasurePointId { get; set; }
        public int? EquipmentId { get; set; }
        /// <summary>
        /// The property name differs from its column, ContingencyTypeID.
        /// </summary>
        [Column("ContingencyTypeID")]
        public IncidentType IncidentType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime DiagDate { get; set; }
        public IncidentImportance Importance { get; set; }
        public bool IsClosed { get; set; }
        [StringLength(500)]
        public string? Description { get; set; }

        /// <summary>
        /// The short description is kept in the SmsMessage column and holds up to 100 characters.
        /// </summary>
        [StringLength(100)]
        [Column("SmsMessage")]
        public string? ShortDesc { get; set; }
        public DeviceDataType DataType { get; set; }

        public int? NodeDiagExpressionId { get; set; }

        /// <summary>
        /// Not stored; filled by the code that loads incidents.
        /// </summary>
        [NotMapped]
        public string? EntityTitle { get; set; }
        [NotMapped]
        public string? Address { get; set; }

        public override string ToString()
        {
            // Null parts join as empty text: a Description of "X" with no title or address gives
            // "X по  - ".
            return this.Description + " по " + this.EntityTitle + " - " + this.Address;
        }
    }
}
