/*
 * Task completion reasons with fixed, non-consecutive values 0, 2 and 5; conversions must use
 * those numbers.
 */
using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Причина завершения задачи
    /// </summary>
    public enum TaskCompletionCode
    {
        [Description("Успешно")]
        Succeed = 0,
        [Description("Истекло время")]
        Expired= 2,
        [Description("Ошибка")]
        Error = 5,
    }
}
