/*
 * Outdoor temperature readings. A date and value pair is extended with a territory identifier to
 * form rows of the OutdoorTemperature table.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Interop {
    [Table ("OutdoorTemperature")]
    public class OutdoorTemperatureRecordObject : TerritoryOutdoorTemperature {
        public int TerritoryId { get; set; }
    }

    public class TerritoryOutdoorTemperature
    {
        public System.DateTime Date { get; set; }
        public float Value { get; set; }
    }
}
