using System;

namespace Rallatro.Communal
{
    /// <summary>
    /// Тип потребления
    /// </summary>
    public enum RoomContractConsumptionType: Byte
    {
        /// <summary>
        /// Месяц
        /// </summary>
        Month = 0,
        /// <summary>
        /// День
        /// </summary>
        Day = 1
    }
}
