using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Привязка сигнализации к модбас.
    /// </summary>
    public class ModbusSignalBinding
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
        /// Адрес входного регистра.
        /// </summary>
        public ushort Address { get; set; }
        /// <summary>
        /// Номер разряда в регистре.
        /// <remarks>Используется только когда хранилище регистров - входные битовые регистры.</remarks>
        /// </summary>
        public byte BitNumber { get; set; }
        /// <summary>
        /// Номер сигнализации на успд.
        /// </summary>
        public int SignalNumber { get; set; }
        /// <summary>
        /// Хранилище.
        /// </summary>
        public ModbusSignalStore Store { get; set; }
    }
}
