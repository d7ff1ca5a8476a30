using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Состояние задачи на опрос.
    /// </summary>
    public enum PollTaskState
    {
        /// <summary>
        /// Задача готова к выполнению.
        /// </summary>
        [DescriptionAttribute("Готово")] 
        Ready = 0,

        /// <summary>
        /// Задача выполняется.
        /// </summary>
        [DescriptionAttribute("Выполняется")] 
        Executing = 1,

        /// <summary>
        /// Выполнение задачи останавливается.
        /// </summary>
        [DescriptionAttribute("Останавливается")] 
        Stopping = 2
    }
}
