namespace Rallatro.Data;

/// <summary>
/// Тип записи.
/// </summary>
public enum DataRecordType
{
    /// <summary>
    /// Нет.
    /// </summary>
    None,

    /// <summary>
    /// Запись о расходах воды.
    /// </summary>
    WaterConsumptionRecord = 1,

    /// <summary>
    /// Запись о расходах газа.
    /// </summary>
    GasConsumptionRecord = 2,

    /// <summary>
    /// Запись о расходах электроэнергии.
    /// </summary>
    ElectricConsumptionRecord = 3,

    /// <summary>
    /// Итоговая запись по расходам воды.
    /// </summary>
    WaterTotalsRecord = 4,

    /// <summary>
    /// Итоговая запись по расходам газа.
    /// </summary>
    GasTotalsRecord = 5,

    /// <summary>
    /// Итоговая запись по расходам электроэнергии.
    /// </summary>
    ElectricTotalsRecord = 6,

    /// <summary>
    /// Текущие данные по каналам воды.
    /// </summary>
    WaterCurrentsRecord = 7,

    /// <summary>
    /// Текущие данные по каналам газа.
    /// </summary>
    GasCurrentsRecord = 8,

    /// <summary>
    /// Текущие данные по каналам электроэнергии.
    /// </summary>
    ElectricCurrentsRecord = 9,

    /// <summary>
    /// Записи о профиле мощности электроэнергии.
    /// </summary>
    ElectricPowerRecord = 10,
}
