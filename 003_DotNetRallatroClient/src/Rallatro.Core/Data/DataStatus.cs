using System.ComponentModel;

namespace Rallatro.Data;

/// <summary>
/// Статус данных.
/// </summary>
public enum DataStatus : byte
{
    /// <summary>
    /// Не снят
    /// </summary>
    [Description("данные не сняты")] None,

    /// <summary>
    /// Отсутствует в приборе
    /// </summary>
    [Description("данные отсутствуют в приборе")] Lost,

    /// <summary>
    /// Рассчитан
    /// </summary>
    [Description("данные рассчитаны")] Calculated,

    /// <summary>
    /// Снят
    /// </summary>
    [Description("данные сняты")] Valid,

    /// <summary>
    /// Рассчитан и отсутствует в приборе
    /// </summary>
    [Description("данные рассчитаны и отсутствуют в приборе")] CalculatedAndAbsent
}
