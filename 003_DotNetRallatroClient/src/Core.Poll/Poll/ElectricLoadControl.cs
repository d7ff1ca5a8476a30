using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Включение или выключение электрической нагрузки.
    /// </summary>
    public enum ElectricLoadControl
    {
        /// <summary>
        /// Отключено.
        /// </summary>
        [Description("Отключено")]
        None = 0,

        /// <summary>
        /// Включена.
        /// </summary>
        [Description("Включена")]
        On = 1,

        /// <summary>
        /// Выключена.
        /// </summary>
        [Description("Выключена")]
        Off = 2,

        /// <summary>
        /// По лимиту потребления, мощности.
        /// </summary>
        [Description("Лимиту потребления или мощности")]
        Limit = 3,

        /// <summary>
        /// По расписанию, времени.
        /// </summary>
        [Description("Расписание")]
        Schedule = 4
    }
}
