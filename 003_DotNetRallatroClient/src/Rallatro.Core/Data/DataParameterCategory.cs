using System.ComponentModel;
using Rallatro.Localization;
using Rallatro.Utils;

namespace Rallatro.Data;

/// <summary>
/// Представляет перечисление категорий параметров данных.
/// </summary>
public enum DataParameterCategory
{
    /// <summary>
    /// Нет.
    /// </summary>
    None,

    /// <summary>
    /// Температура.
    /// </summary>
    [Description("Температура")]
    [ShortDescription("T")]
    Temperature,

    /// <summary>
    /// Давление.
    /// </summary>
    [Description("Давление")]
    [ShortDescription("P")]
    Pressure,

    /// <summary>
    /// Масса.
    /// </summary>
    [Description("Масса")]
    [ShortDescription("M")]
    Mass,

    /// <summary>
    /// Объем.
    /// </summary>
    [Description("Объем")]
    [ShortDescription("V")]
    Volume,

    /// <summary>
    /// Тепловая энергия.
    /// </summary>
    [Description("Тепловая энергия")]
    [ShortDescription("Q")]
    Heat,

    /// <summary>
    /// Время.
    /// </summary>
    [Description("Время")]
    [ShortDescription("Tраб")]
    Time,

    /// <summary>
    /// Активная электроэнергия.
    /// </summary>
    [LocalizedDescription("Активная электроэнергия", "DataParameterDescriptor_ActiveElectricalEnergy", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("A")]
    ActiveElectricalEnergy,

    /// <summary>
    /// Реактивная электроэнергия.
    /// </summary>
    [LocalizedDescription("Реактивная электроэнергия", "DataParameterDescriptor_ReactiveElectricalEnergy", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("R")]
    ReactiveElectricalEnergy,

    /// <summary>
    /// Активная мощность.
    /// </summary>
    [LocalizedDescription("Активная мощность", "DataParameterCategory_ActivePower", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("P")]
    ActiveElectricPower,

    /// <summary>
    /// Реактивная мощность.
    /// </summary>
    [LocalizedDescription("Реактивная мощность", "DataParameterCategory_ReactivePower", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("Q")]
    ReactiveElectricPower,

    /// <summary>
    /// Полная мощность.
    /// </summary>
    [LocalizedDescription("Полная мощность", "DataParameterDescriptor_ApparentElectricPower", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("S")]
    ApparentElectricPower,

    /// <summary>
    /// Напряжение.
    /// </summary>
    [LocalizedDescription("Напряжение", "DataParameterCategory_Voltage", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("U")]
    Voltage,

    /// <summary>
    /// Ток.
    /// </summary>
    [LocalizedDescription("Ток", "DataParameterCategory_ElectricCurrent", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("I")]
    ElectricCurrent,

    /// <summary>
    /// Фазовый угол.
    /// </summary>
    [LocalizedDescription("Фазовый угол", "DataParameterCategory_PhaseAngle", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("φ")]
    PhaseAngle,

    /// <summary>
    /// Коэффициент мощности.
    /// </summary>
    [LocalizedDescription("Коэффициент мощности", "DataParameterCategory_PowerFactor", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("Cosφ")]
    PowerFactor,

    /// <summary>
    /// Частота.
    /// </summary>
    [LocalizedDescription("Частота", "DataParameterCategory_Frequency", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("f")]
    Frequency,

    /// <summary>
    /// Уровень жидкости.
    /// </summary>
    [Description("Уровень жидкости")]
    [ShortDescription("h")]
    WaterLevel,

    /// <summary>
    /// Перепад давления.
    /// </summary>
    [Description("Перепад давления")]
    [ShortDescription("dP")]
    PressureDrop,

    /// <summary>
    /// Процент открытия клапана.
    /// </summary>
    [Description("Процент открытия клапана")]
    [ShortDescription("%клап")]
    ValvePercent,

    /// <summary>
    /// Коэффициенты.
    /// </summary>
    [Description("Коэффициенты")]
    [ShortDescription("Коэфф")]
    Coefficient,
        
    /// <summary>
    /// Калорийность.
    /// </summary>
    [Description("Калорийность")]
    [ShortDescription("Калорийность")]
    CalorificValue,
        
    /// <summary>
    /// Относительная влажность.
    /// </summary>
    [Description("Влажность")]
    [ShortDescription("Влажность")]
    Humidity,
        
    /// <summary>
    /// Содержание CO2.
    /// </summary>
    [Description("Содержание CO2")]
    [ShortDescription("CO2")]
    CarbonDioxideContent,

    /// <summary>
    /// Содержание N2.
    /// </summary>
    [Description("Содержание N2")]
    [ShortDescription("N2")]
    NitrogenContent,

    /// <summary>
    /// Плотность.
    /// </summary>
    [Description("Плотность")]
    [ShortDescription("p")]
    Density
}
