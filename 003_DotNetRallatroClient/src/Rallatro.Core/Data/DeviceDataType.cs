using System;
using System.ComponentModel;

namespace Rallatro.Data;

/// <summary>
/// Тип данных прибора.
/// </summary>
[Flags]
public enum DeviceDataType : short
{
    /// <summary>
    /// Нет.
    /// </summary>
    [Description("<Нет>")] None,

    /// <summary>
    /// База настроек устройства.
    /// </summary>
    [Description("База настроек устройства")] DeviceConfig = 1,

    /// <summary>
    /// Архив событий.
    /// </summary>
    [Description("Архив событий")] Events = 2,

    /// <summary>
    /// Текущие данные.
    /// </summary>
    [Description("Текущие")] Current = 4,

    /// <summary>
    /// Интервальные архивные данные.
    /// </summary>
    [Description("Интервальные")] Interval = 16,

    /// <summary>
    /// Месячные архивные данные.
    /// </summary>
    [Description("Месячные")] Month = 32,

    /// <summary>
    /// Суточные архивные данные.
    /// </summary>
    [Description("Суточные")] Day = 64,

    /// <summary>
    /// Часовые архивные данные.
    /// </summary>
    [Description("Часовые")] Hour = 128,

    /// <summary>
    /// Профиль мощности.
    /// </summary>
    [Description("Профиль мощности")] PowerProfile = 256,

    /// <summary>
    /// Архив интеграторов.
    /// </summary>
    [Description("Архив интеграторов")] Totals = 512,

    /// <summary>
    /// Энергоресурсы.
    /// </summary>
    [Description("Энергоресурсы")] EnergyResources = 1024,

    /// <summary>
    /// Показания не на начало суток.
    /// </summary>
    [Description("Показания не на начало суток")] NonDayIndications = 2048,

    /// <summary>
    /// Показания на начало суток.
    /// </summary>
    [Description("Показания на начало суток")] DayIndications = 4096,

    /// <summary>
    /// Электроэнергия.
    /// </summary>
    [Description("Электроэнергия")] Electric = 8192
}
