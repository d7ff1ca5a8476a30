/*
 * Maps one data parameter to a Modbus register by address, register type, register data type, byte
 * order, data type and unit, all nullable, plus a transformation expression.
 */
using Rallatro.Core.Hardware.Modbus;
using Rallatro.Data;

namespace Rallatro.Models
{
    public class UniversalModbusItem
    {
        public DataParameter Parameter { get; set; }
        public ushort? Address { get; set; }
        public ModbusRegisterType? RegisterType { get; set; }
        public RegisterDataType? RegisterDataType { get; set; }
        public DataByteOrder? DataByteOrder { get; set; }
        public DeviceDataType? DataType { get; set; }
        public Unit? Unit { get; set; }
        public string TransformationExpression { get; set; }
    }
}
