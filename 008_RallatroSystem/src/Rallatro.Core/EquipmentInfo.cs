using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Дополнительная информация об оборудовании, загружаемая с сервера.
    /// </summary>
    [Flags]
    public enum EquipmentInfo
    {
        /// <summary>
        /// Нет дополнительной информации.
        /// </summary>
        None = 0,

        /// <summary>
        /// Привязки оборудования к точкам учета.
        /// </summary>
        Bindings = 0x00000001,
    }
}
