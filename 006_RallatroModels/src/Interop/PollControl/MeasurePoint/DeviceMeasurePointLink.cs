using System;

namespace Rallatro.Interop
{
    /// <summary>
    /// Теплоучет.
    /// </summary>
    public class DeviceMeasurePointLink
    {
        /// <summary>
        /// Идентификатор прибора учета.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Номер ввода для ТВ-7 и Прондо - логический, 0 или 2, <br/>для прочих - физический (1 или 2).
        /// </summary>
        public Byte HeatLeadIn { get; set; }

        /// <summary>
        /// Номер канал подающего трубопровода.
        /// </summary>
        public Int32 SupplyChannelNumber { get; set; }

        /// <summary>
        /// Номер канала обратного трубопровода.
        /// </summary>
        public Int32 ReturnChannelNumber { get; set; }

        /// <summary>
        /// Параметры привязки к регистрам таблицы сохранения.
        /// </summary>
        public DeviceCellObject[] Cells { get; set; } = Array.Empty<DeviceCellObject>();

        /// <summary>
        /// Параметры привязки к адресам на удаленном ресурсе.
        /// </summary>
        public DeviceAddressObject[] AddressMap { get; set; } = Array.Empty<DeviceAddressObject>();

        /// <summary>
        /// Привязка регистровой модели и сигнализации к модбас.
        /// </summary>
        public ModbusBinding ModbusBinding { get; set; }
    }
}
