using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Доп возможности протоколов доступа к данным
    /// </summary>
    [Flags]
    public enum DataInterfaceFeatures
    {
        /// <summary>
        /// Flags combine, e.g. SupportsPassword | HexPasswordInput gives 0x03. None means no
        /// password is supported.
        /// </summary>
        None = 0,
        /// <summary>
        /// Поддерживают пароль доступа
        /// </summary>
        SupportsPassword = 0x01,
        /// <summary>
        /// Пароль задается в 16-тиричном формате
        /// </summary>
        HexPasswordInput = 0x02,
        /// <summary>
        /// Доп. уровень паролей
        /// </summary>
        SupportsSecondLevelPassword = 0x04
    }
}
