/*
 * Row in the MeasurePointSensor table that binds a piece of equipment to a measure point for one
 * data parameter. Only the identifiers are stored.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Data;

namespace Rallatro.Models
{
    [Table("MeasurePointSensor")]
    public class Sensor
    {
        public int EquipmentId { get; set; }

        /// <summary>
        /// Not persisted, and qualified with Models to pick this namespace's Equipment type. It
        /// stays null unless it is loaded separately from EquipmentId.
        /// </summary>
        [NotMapped]
        public Models.Equipment Equipment { get; set; }

        public int MeasurePointId { get; set; }

        public DataParameter Parameter { get; set; }
    }
}
