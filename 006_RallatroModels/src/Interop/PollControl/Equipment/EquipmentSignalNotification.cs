using Rallatro.Core;

namespace Rallatro.Interop
{
    /// <summary>
    /// Сведения о состоянии сигнала оборудования.
    /// </summary>
    public class EquipmentSignalNotification : IUniqueObject
    {
        /// <summary>
        /// Код оборудования.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Номер сигнала для устройства сбора данных.
        /// </summary>
        public int SignalNumber { get; set; }

        /// <summary>
        /// Установлен ли сигнал.
        /// </summary>
        public bool IsSet { get; set; }

    }
}
