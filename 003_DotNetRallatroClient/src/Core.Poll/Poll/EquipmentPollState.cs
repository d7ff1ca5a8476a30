using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Состояние опроса оборудования.
    /// </summary>
    public enum EquipmentPollState
    {
        /// <summary>
        /// Неизвестно.
        /// </summary>
        [Description("Неизвестно")]
        Unkown = 0,

        /// <summary>
        /// Нет связи.
        /// </summary>
        [Description("Нет связи")]
        ConnectionError = 1,

        /// <summary>
        /// Ошибка опроса.
        /// </summary>
        [Description("Ошибка опроса")]
        PollError = 2,

        /// <summary>
        /// Прибор опрашивается.
        /// </summary>
        [Description("Прибор опрашивается")]
        Good = 3
    }
}
