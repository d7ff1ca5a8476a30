using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Тип задания на опрос.
    /// </summary>
    public enum PollTaskType : byte
    {
        /// <summary>
        /// Автоопрос по расписанию.
        /// </summary>
        [Description("Автоопрос по расписанию")]
        Auto = 0,

        /// <summary>
        /// Ручной опрос.
        /// </summary>
        [Description("Ручной опрос")]
        Manual = 1,

        /// <summary>
        /// Принудительный опрос.
        /// </summary>
        [Description("Принудительный опрос")]
        Forced = 2,

        /// <summary>
        /// Опрос при подключении GPRS-модема.
        /// </summary>
        [Description("При подключении GPRS модема")]
        GprsControllerStarted = 3
    }
}
