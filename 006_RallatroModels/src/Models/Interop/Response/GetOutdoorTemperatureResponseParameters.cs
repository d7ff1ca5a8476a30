/*
 * Returns outdoor temperature records together with their territory.
 */
using Rallatro.Models;

namespace Rallatro.Interop {
    public class GetOutdoorTemperatureResponseParameters {
        public Territory Territory { get; set; }
        public OutdoorTemperatureRecordObject[] TemperatureValues { get; set; }
    }
}
