/*
 * Holds data pushed by an IoT device: its required identifier and online details, bytes received,
 * battery info, and totals and currents given as dated records of driver-coded values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Data;
using Rallatro.Poll;

namespace Rallatro.Interop
{
    public class SaveIotDataRequestParams
    {
        [Required]
        public string Identifier { get; set; }

        [Required]
        public DeviceOnlineRequestParameters OnlineData { get; set; }

        /// <summary>
        /// This counter is a long, unlike the uint byte counters in the online and offline
        /// parameter classes.
        /// </summary>
        public long BytesReceived { get; set; }

        public IotData[] Totals { get; set; }

        public IotData[] Currents { get; set; }

        public BatteryInfo BatteryLevel { get; set; }
    }

    public class IotData
    {
        public DateTime Date { get; set; }
        public DeviceDataType DataType { get; set; }
        public DataStatus Status { get; set; }
        public CellDataValue[] Values { get; set; }
    }

    public class CellDataValue
    {
        [Required]
        public string DriverCode { get; set; }
        public double Value { get; set; }
        public bool IsBad { get; set; }
        /// <summary>
        /// Optional; null means no unit was given for the value.
        /// </summary>
        public Unit? Unit { get; set; }
    }
}
