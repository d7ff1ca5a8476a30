/*
 * Incident data for one measure point: consumption records of one data type and resource over a
 * span from Start to End, with descriptors of the parameters those records carry.
 */
using System.Collections.Generic;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Interop {
    public class MeasurePointIncidentDataResponse {
        public int MeasurePointId { get; set; }
        public string MeasurePointTitle { get; set; }
        public DeviceDataType DataType { get; set; }
        public ResourceKind Resource { get; set; }
        public List<MeasurePointDataConsumptionRecord> Consumption { get; set; }
        public System.DateTime Start { get; set; }
        public System.DateTime End { get; set; }
        public DataParameterDescriptorDTO[] Parameters { get; set; } = null!;

        /// <summary>
        /// Sets only the identifier, title, records and parameters. DataType and Resource stay at
        /// their zero values, and Start and End stay at DateTime.MinValue, until assigned. The list
        /// and array references are stored as given, so later changes to them show through this
        /// object.
        /// </summary>
        public MeasurePointIncidentDataResponse(int id, string measurePointTitle, List<MeasurePointDataConsumptionRecord> consumption, DataParameterDescriptorDTO[] parameters) {
            MeasurePointId = id;
            MeasurePointTitle = measurePointTitle;
            Consumption = consumption;
            Parameters = parameters;
        }            
    }
}
