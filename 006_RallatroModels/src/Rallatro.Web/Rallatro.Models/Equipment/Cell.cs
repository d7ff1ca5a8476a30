/*
 * Describes a named data cell of an equipment model, with its device data type and driver code;
 * ToString returns the name.
 */
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class Cell : IUniqueObject
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public DeviceDataType DataType { get; set; }

        public int EquipmentModelId { get; set; }

        public string DriverCode { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
