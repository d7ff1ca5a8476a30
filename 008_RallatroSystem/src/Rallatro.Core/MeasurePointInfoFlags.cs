using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Дополнительная информация о точке учета, загружаемая с сервера.
    /// </summary>
    [Flags]
    public enum MeasurePointInfoFlags
    {
        /// <summary>
        /// Нет дополнительной информации.
        /// </summary>
        None = 0,

        /// <summary>
        /// Оборудование.
        /// </summary>
        Equipment = 0x00000001,

        /// <summary>
        /// Сокращенные сведения об оборудовании.
        /// </summary>
        EquipmentReduced = 0x00000002,

        /// <summary>
        /// Отчеты.
        /// </summary>
        Reports = 0x00000004,

        /// <summary>
        /// Дополнительные атрибуты.
        /// </summary>
        Attributes = 0x00000008,

        /// <summary>
        /// Параметры автоопроса.
        /// </summary>
        AutoPoll = 0x00000010,

        /// <summary>
        /// Потребитель.
        /// </summary>
        Customer = 0x00000020,

        /// <summary>
        /// Договорное потребление.
        /// </summary>
        ContractConsumption = 0x00000040,
    }
}
