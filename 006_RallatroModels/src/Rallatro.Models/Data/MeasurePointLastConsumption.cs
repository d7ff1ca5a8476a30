/*
 * Adds the device data type to a consumption record's timestamp, attributes and values.
 */
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Models.Data
{
    public class MeasurePointLastConsumption : ConsumptionRecord
    {
        /// <summary>
        ///     Тип ПУ.
        /// </summary>
        public DeviceDataType DataType { get; set; }
    }
}
