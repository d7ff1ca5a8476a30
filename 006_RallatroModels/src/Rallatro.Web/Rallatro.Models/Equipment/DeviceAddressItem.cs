/*
 * Describes where a data parameter sits in a device: an optional address, a unit, archive depth, a
 * multiplier and the cell data type.
 */
using Rallatro.Core.Hardware;
using Rallatro.Data;

namespace Rallatro.Models
{
    public class DeviceAddressItem
    {
        public DeviceDataType DataType { get; set; }
        public DataParameter DataParameter { get; set; }
        public int? Address { get; set; }
        public Unit Unit { get; set; }
        public byte ArchiveDepth { get; set; }
        public float Multiplier { get; set; }
        public CellDataType CellDataType { get; set; }
    }
}
