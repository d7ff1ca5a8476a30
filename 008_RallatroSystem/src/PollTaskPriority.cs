using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Приоритет задачи на опрос.
    /// </summary>
    public enum PollTaskPriority
    {
        /// <summary>
        /// Наивысший.
        /// </summary>
        [DescriptionAttribute("Наивысший")] 
        RealTime = 0,

        /// <summary>
        /// Высокий.
        /// </summary>
        [DescriptionAttribute("Высокий")] 
        High = 1,

        /// <summary>
        /// Выше среднего.
        /// </summary>
        [DescriptionAttribute("Выше среднего")] 
        AboveNormal = 2,

        /// <summary>
        /// Средний.
        /// </summary>
        [DescriptionAttribute("Средний")] 
        Normal = 3,

        /// <summary>
        /// Ниже среднего.
        /// </summary>
        [DescriptionAttribute("Ниже среднего")] 
        BelowNormal = 4,

        /// <summary>
        /// Низкий.
        /// </summary>
        [DescriptionAttribute("Низкий")] 
        Low = 5
    }
}
