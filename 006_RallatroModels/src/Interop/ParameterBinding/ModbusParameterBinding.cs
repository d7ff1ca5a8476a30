using Rallatro.Core.Hardware.Modbus;
using Rallatro.Data;

namespace Rallatro.Interop
{
    /// <summary>
    /// Привязка параметра к модбас.
    /// </summary>
    public class ModbusParameterBinding
    {
        /// <summary>
        /// Идентификатор точки коммерческого учета.
        /// </summary>
        public int MeasurePointId { get; set; }
        /// <summary>
        /// Идентификатор оборудования.
        /// </summary>
        public int EquipmentId { get; set; }
        /// <summary>
        /// Параметр.
        /// </summary>
        public DataParameter Parameter { get; set; }
        /// <summary>
        /// Адрес регистра.
        /// </summary>
        public ushort Address { get; set; }
        /// <summary>
        /// Тип регистра.
        /// </summary>
        public ModbusRegisterType RegisterType { get; set; }
        /// <summary>
        /// Внутренний тип данных регистра.
        /// </summary>
        public RegisterDataType RegisterDataType { get; set; }
        /// <summary>
        /// Порядок байт в регистре.
        /// </summary>
        public DataByteOrder DataByteOrder { get; set; }
        /// <summary>
        /// Тип данных параметра прибора/измерительной точки.
        /// </summary>
        public DeviceDataType DataType { get; set; }
        /// <summary>
        /// Единица измерения.
        /// </summary>
        public Unit Unit { get; set; }
        /// <summary>
        /// Выражение для преобразования значения регистра.
        /// </summary>
        public string TransformationExpression { get; set; }
    }
}
