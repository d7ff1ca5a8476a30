/*
 * Date range for one measure point and device data type; no code here checks that StartDate comes
 * before EndDate.
 */
using System;
using Data = Rallatro.Data;

namespace Rallatro.Interop
{
    public class TimeIntervalObject
    {
        public Data.DeviceDataType DeviceDataType { get; set; }

        public int MeasurePointId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
