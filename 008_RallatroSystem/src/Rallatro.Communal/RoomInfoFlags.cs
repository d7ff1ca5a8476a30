using System;

namespace Rallatro.Communal
{
    /// <summary>
    /// Дополнительная информация о помещении, загружаемая с сервера.
    /// </summary>
    [Flags]
    public enum RoomInfoFlags
    {
        /// <summary>
        /// Нет дополнительной информации.
        /// </summary>
        None = 0,

        /// <summary>
        /// Точки учета.
        /// </summary>
        MeasurePoints = 0x00000001,

        /// <summary>
        /// Договорное потребление.
        /// </summary>
        ContractConsumption = 0x00000002,
    }
}
