using Rallatro.Administration;
using Rallatro.Models;

namespace Rallatro.Interop.Core.Hardware
{
    /// <summary>
    /// Параметры ответа на запрос BindEquipment.
    /// </summary>
    public class GetEquipmentResponseParameters
    {
        /// <summary>
        /// Данные о оборудовании.
        /// </summary>
        public Equipment Equipment { get; set; }
        /// <summary>
        /// Данные о модели оборудования.
        /// </summary>
        public EquipmentModel Model { get; set; }
        /// <summary>
        /// Привязки каналов.
        /// </summary>
        public DeviceChannelObject[] ChannelBind { get; set; }
        /// <summary>
        /// Привязки ячеек.
        /// </summary>
        public DeviceCellObject[] CellBind { get; set; }
        /// <summary>
        /// Привязки параметров модулей.
        /// </summary>
        public DeviceAddressObject[] AddressBind { get; set; }
        /// <summary>
        /// Точки учета.
        /// </summary>
        public MeasurePoint[] MeasurePoints { get; set; }
        /// <summary>
        /// Точки поставки.
        /// </summary>
        public Node[] Nodes { get; set; }
        /// <summary>
        /// Привязки модбас оборудования.
        /// </summary>
        public ModbusBinding ModbusBinding { get; set; }
    }
}
