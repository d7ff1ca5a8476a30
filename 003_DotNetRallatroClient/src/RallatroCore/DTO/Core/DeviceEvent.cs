/*
 * Event importance, rising from Diagnostic (1) to Fatal (4); None is 0 and has no Description.
 */
using System.ComponentModel;
namespace Rallatro.Core
{
    /// <summary>
    /// Значимость события в архиве событий
    /// </summary>
    public enum DeviceEventImportance
    {
        None = 0,
        [Description("Диагностика")]
        Diagnostic = 1,
        [Description("Предупреждение")]
        Warning = 2,
        [Description("Ошибка")]
        Error = 3,
        [Description("Критическая ошибка")]
        Fatal = 4
    }
}
