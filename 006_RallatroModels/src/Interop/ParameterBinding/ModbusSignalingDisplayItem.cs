using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Сигнализация.
    /// </summary>
    public class ModbusSignalingDisplayItem
    {
        /// <summary>
        /// Номер сигнализации на успд.
        /// </summary>
        public int Signal { get; set; }
        /// <summary>
        /// Адрес входного регистра.
        /// </summary>
        public ushort? Address { get; set; }
        /// <summary>
        /// Хранилище.
        /// </summary>
        public ModbusSignalStore? Store { get; set; }
        /// <summary>
        /// Номер разряда в регистре.
        /// </summary>
        public byte? BitNumber { get; set; }
    }
}
