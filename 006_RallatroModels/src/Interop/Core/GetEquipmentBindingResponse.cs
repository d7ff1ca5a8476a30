using Rallatro.Core;
using Rallatro.Models;
using System.Collections.Generic;
using MeasurePoint = Rallatro.Models.MeasurePoint;

namespace Rallatro.Interop.Core.Hardware
{
    /// <summary>
    /// Данные о привязках счетчика к параметрам и точкам учета.
    /// </summary>
    public class GetEquipmentBindingResponse
    {
        /// <summary>
        /// Привязки каналов.
        /// </summary>
        public IEnumerable<DeviceChannelObject> ChannelBind { get; set; }
        /// <summary>
        /// Привязки ячеек.
        /// </summary>
        public IEnumerable<DeviceCellObject> CellBind { get; set; }
        /// <summary>
        /// Привязки параметров модулей.
        /// </summary>
        public IEnumerable<DeviceCellObject> ExistingCellBind { get; set; }
        /// <summary>
        /// Привязки параметров ModBUS.
        /// </summary>
        public IEnumerable<DeviceAddressItem> AddressBind { get; set; }
        /// <summary>
        /// Привязки параметров ModBUS.
        /// </summary>
        public IEnumerable<UniversalModbusItem> ModbusParameters { get; set; }
        /// <summary>
        /// Привязки сигналов ModBUS.
        /// </summary>
        public IEnumerable<ModbusSignalingDisplayItem> ModbusSignaling { get; set; }
        /// <summary>
        /// Категории параметров ячейки.
        /// </summary>
        public IEnumerable<CellParameterCategory> CellParameterCategories { get; set; }
        /// <summary>
        /// Точки учета.
        /// </summary>
        public MeasurePoint[] MeasurePoints { get; set; }
    }
}
