/*
 * Poll task priority where a lower number means higher priority: RealTime = 0 is highest, Low = 5
 * lowest; an unassigned field defaults to RealTime.
 */
using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Стандартный приоритет задачи
    /// </summary>
    public enum PollTaskPriority : byte
    {
        [Description("Наивысший")]
        RealTime = 0,
        [Description("Высокий")]
        High = 1,
        [Description("Выше среднего")]
        AboveNormal = 2,
        [Description("Средний")]
        Normal = 3,
        [Description("Ниже среднего")]
        BelowNormal = 4,
        [Description("Низкий")]
        Low = 5
    }
}
