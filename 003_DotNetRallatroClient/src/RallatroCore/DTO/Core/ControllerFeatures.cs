using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Возможности контроллера
    /// </summary>
    [Flags]
    public enum ControllerFeatures : byte
    {
        /// <summary>
        /// Flags combine, e.g. SelfConnected | RequiresPollPort gives 12. With the byte backing,
        /// only bits 0x10 through 0x80 remain for new features.
        /// </summary>
        None = 0,

        /// <summary>
        /// Команда "Остановка сеанса" поддерживается в режиме PPP для GPRS
        /// </summary>
        GprsSupportsStopCommand = 1,

        /// <summary>
        /// Поддерживается одновременное чтение с нескольких портов, ведется расчет OutgoingFreePortCount
        /// </summary>
        SupportsConcurrentReading = 2,

        /// <summary>
        /// Контроллер сам подключается к системе и не реализует интерфейс IDataConnection (актуально для Ethernet)
        /// </summary>
        SelfConnected = 4,

        /// <summary>
        /// Требуется уточнение порта опроса, что может потребоваться контроллерам, к которым подключаются по Ethernet 
        /// </summary>
        RequiresPollPort = 8
    }
}
