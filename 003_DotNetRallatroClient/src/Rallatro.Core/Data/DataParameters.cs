using System.ComponentModel;
using Rallatro.Localization;
using Rallatro.Utils;

namespace Rallatro.Data;

/// <summary>
/// Представляет перечисление параметров данных.
/// </summary>
public enum DataParameter
{
    /// <summary>
    /// Не задан.
    /// </summary>
    [Description("(Не задан)")]
    [ShortDescription("(Не задан)")]
    None,

    /// <summary>
    /// Температура в подающей магистрали.
    /// </summary>
    [Description("Температура в подающей магистрали")]
    [ShortDescription("T1")]
    T_in,

    /// <summary>
    /// Температура в обратной магистрали.
    /// </summary>
    [Description("Температура в обратной магистрали")]
    [ShortDescription("T2")]
    T_out,

    /// <summary>
    /// Температура холодной воды.
    /// </summary>
    [Description("Температура холодной воды")]
    [ShortDescription("Tхв")]
    T_cw,

    /// <summary>
    /// Температура наружного воздуха.
    /// </summary>
    [Description("Температура наружного воздуха")]
    [ShortDescription("Tнв")]
    T_outdoor,

    /// <summary>
    /// Масса по подающей магистрали.
    /// </summary>
    [Description("Масса по подающей магистрали")]
    [ShortDescription("M1")]
    M_in,

    /// <summary>
    /// Масса по обратной магистрали.
    /// </summary>
    [Description("Масса по обратной магистрали")]
    [ShortDescription("M2")]
    M_out,

    /// <summary>
    /// Объем по подающей магистрали.
    /// </summary>
    [Description("Объем по подающей магистрали")]
    [ShortDescription("V1")]
    V_in,

    /// <summary>
    /// Объем по обратной магистрали.
    /// </summary>
    [Description("Объем по обратной магистрали")]
    [ShortDescription("V2")]
    V_out,

    /// <summary>
    /// Тепло по подающей магистрали.
    /// </summary>
    [Description("Тепло по подающей магистрали")]
    [ShortDescription("Q1")]
    Q_in,

    /// <summary>
    /// Тепло по обратной магистрали.
    /// </summary>
    [Description("Тепло по обратной магистрали")]
    [ShortDescription("Q2")]
    Q_out,

    /// <summary>
    /// Теплопотребление.
    /// </summary>
    [Description("Теплопотребление")]
    [ShortDescription("ΔQ")]
    Q_delta,

    /// <summary>
    /// Давление в подающей магистрали.
    /// </summary>
    [Description("Давление в подающей магистрали")]
    [ShortDescription("P1")]
    P_in,

    /// <summary>
    /// Давление в обратной магистрали.
    /// </summary>
    [Description("Давление в обратной магистрали")]
    [ShortDescription("P2")]
    P_out,

    /// <summary>
    /// Давление холодной воды.
    /// </summary>
    [Description("Давление холодной воды")]
    [ShortDescription("Pхв")]
    P_cw,

    /// <summary>
    /// Время нормальной работы.
    /// </summary>
    [Description("Время нормальной работы")]
    [ShortDescription("Tраб")]
    NormalOperationDuration,

    /// <summary>
    /// Температура.
    /// </summary>
    [Description("Температура")]
    [ShortDescription("T")]
    T,

    /// <summary>
    /// Давление.
    /// </summary>
    [Description("Давление")]
    [ShortDescription("P")]
    P,

    /// <summary>
    /// Объем.
    /// </summary>
    [Description("Объем")]
    [ShortDescription("Vраб.")]
    V,

    /// <summary>
    /// Приведенный объем.
    /// </summary>
    [Description("Приведенный объем")]
    [ShortDescription("Vприв.")]
    V_std,

    /// <summary>
    /// Активная электроэнергия (+) по 1 тарифу.
    /// </summary>
    [LocalizedDescription("Активная электроэнергия (+) по 1-му тарифу", "DataParameter_Ap1", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("+А1")]
    Ap1,

    /// <summary>
    /// Активная электроэнергия (-) по 1 тарифу.
    /// </summary>
    [Description("Активная электроэнергия (-) по 1-му тарифу")]
    [ShortDescription("-A1")]
    An1,

    /// <summary>
    /// Реактивная электроэнергия (+) по 1 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (+) по 1-му тарифу")]
    [ShortDescription("+R1")]
    Rp1,

    /// <summary>
    /// Реактивная электроэнергия (-) по 1 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (-) по 1-му тарифу")]
    [ShortDescription("-R1")]
    Rn1,

    /// <summary>
    /// Активная электроэнергия (+) по 2 тарифу.
    /// </summary>
    [LocalizedDescription("Активная электроэнергия (+) по 2-му тарифу", "DataParameter_Ap2", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("+А2")]
    Ap2,

    /// <summary>
    /// Активная электроэнергия (-) по 2 тарифу.
    /// </summary>
    [Description("Активная электроэнергия (-) по 2-му тарифу")]
    [ShortDescription("-A2")]
    An2,

    /// <summary>
    /// Реактивная электроэнергия (+) по 2 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (+) по 2-му тарифу")]
    [ShortDescription("+R2")]
    Rp2,

    /// <summary>
    /// Реактивная электроэнергия (-) по 2 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (-) по 2-му тарифу")]
    [ShortDescription("-R2")]
    Rn2,

    /// <summary>
    /// Активная электроэнергия (+) по 3 тарифу.
    /// </summary>
    [Description("Активная электроэнергия (+) по 3-му тарифу")]
    [ShortDescription("+А3")]
    Ap3,

    /// <summary>
    /// Активная электроэнергия (-) по 3 тарифу.
    /// </summary>
    [Description("Активная электроэнергия (-) по 3-му тарифу")]
    [ShortDescription("-A3")]
    An3,

    /// <summary>
    /// Реактивная электроэнергия (+) по 3 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (+) по 3-му тарифу")]
    [ShortDescription("+R3")]
    Rp3,

    /// <summary>
    /// Реактивная электроэнергия (-) по 3 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (-) по 3-му тарифу")]
    [ShortDescription("-R3")]
    Rn3,

    /// <summary>
    /// Активная электроэнергия (+) по 4 тарифу.
    /// </summary>
    [Description("Активная электроэнергия (+) по 4-му тарифу")]
    [ShortDescription("+А4")]
    Ap4,

    /// <summary>
    /// Активная электроэнергия (-) по 4 тарифу.
    /// </summary>
    [Description("Активная электроэнергия (-) по 4-му тарифу")]
    [ShortDescription("-A4")]
    An4,

    /// <summary>
    /// Реактивная электроэнергия (+) по 4 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (+) по 4-му тарифу")]
    [ShortDescription("+R4")]
    Rp4,

    /// <summary>
    /// Реактивная электроэнергия (-) по 4 тарифу.
    /// </summary>
    [Description("Реактивная электроэнергия (-) по 4-му тарифу")]
    [ShortDescription("-R4")]
    Rn4,

    /// <summary>
    /// Активная электроэнергия (+) по сумме тарифов.
    /// </summary>
    [LocalizedDescription("Активная электроэнергия (+) по сумме тарифов", "DataParameter_Ap", typeof(Rallatro.Core.LanguageResources.Messages))]
    [ShortDescription("∑+А")]
    Ap,

    /// <summary>
    /// Активная электроэнергия (-) по сумме тарифов.
    /// </summary>
    [Description("Активная электроэнергия (-) по сумме тарифов")]
    [ShortDescription("∑-A")]
    An,

    /// <summary>
    /// Реактивная электроэнергия (+) по сумме тарифов.
    /// </summary>
    [Description("Реактивная электроэнергия (+) по сумме тарифов")]
    [ShortDescription("∑+R")]
    Rp,

    /// <summary>
    /// Реактивная электроэнергия (-) по сумме тарифов.
    /// </summary>
    [Description("Реактивная электроэнергия (-) по сумме тарифов")]
    [ShortDescription("∑-R")]
    Rn,

    /// <summary>
    /// Время остановки счета.
    /// </summary>
    [Description("Время остановки счёта")]
    [ShortDescription("Tост")]
    StopDuration,

    /// <summary>
    /// Время, в течение которого, расход был меньше минимума.
    /// </summary>
    [Description("Время, в течение которого, расход был меньше минимума")]
    [ShortDescription("Tmin")]
    FlowUnderrunDuration,

    /// <summary>
    /// Время, в течение которого, расход был больше максимума.
    /// </summary>
    [Description("Время, в течение которого, расход был больше максимума")]
    [ShortDescription("Tmax")]
    FlowOverrunDuration,

    /// <summary>
    /// Время, в течение которого, разность температур была меньше минимума.
    /// </summary>
    [Description("Время, в течение которого, разность температур была меньше минимума")]
    [ShortDescription("TΔᴛ")]
    TempDiffLowDuration,

    /// <summary>
    /// Время отсутствия электропитания.
    /// </summary>
    [Description("Время отсутствия электропитания")]
    [ShortDescription("Tэп")]
    NoPowerDuration,

    /// <summary>
    /// Время действия нештатных ситуаций.
    /// </summary>
    [Description("Время действия нештатных ситуаций")]
    [ShortDescription("Tɸ")]
    IncidentDuration,

    /// <summary>
    /// Время, в течение которого, пар перешел из состояния перегретый в состояние насыщенный.
    /// </summary>
    [Description("Время, в течение которого, пар перешёл из состояния перегретый в состояние насыщенный")]
    [ShortDescription("Tнс")]
    SaturatedSteamDuration,

    /// <summary>
    /// Разность температур.
    /// </summary>
    [Description("Разность температур")]
    [ShortDescription("ΔT")]
    T_delta,

    /// <summary>
    /// Перепад давления.
    /// </summary>
    [Description("Перепад давления")]
    [ShortDescription("ΔP")]
    P_delta,

    /// <summary>
    /// Объемный расход.
    /// </summary>
    [Description("Объемный расход")]
    [ShortDescription("ΔV")]
    V_delta,

    /// <summary>
    /// Массовый расход.
    /// </summary>
    [Description("Массовый расход")]
    [ShortDescription("ΔM")]
    M_delta,

    /// <summary>
    /// Масса.
    /// </summary>
    [Description("Масса газа")]
    [ShortDescription("M")]
    M,

    /// <summary>
    /// Температура в помещении.
    /// </summary>
    [Description("Температура в помещении")]
    [ShortDescription("Твнутр")]
    T_indoor,

    /// <summary>
    /// Активная потребленная мощность.
    /// </summary>
    [Description("Активная потреблённая мощность")]
    [ShortDescription("+P")]
    PowerProfile_Pp,

    /// <summary>
    /// Активная отпущенная мощность.
    /// </summary>
    [Description("Активная отпущенная мощность")]
    [ShortDescription("-P")]
    PowerProfile_Pn,

    /// <summary>
    /// Реактивная потребленная мощность.
    /// </summary>
    [Description("Реактивная потреблённая мощность")]
    [ShortDescription("+Q")]
    PowerProfile_Qp,

    /// <summary>
    /// Реактивная отпущенная мощность.
    /// </summary>
    [Description("Реактивная отпущенная мощность")]
    [ShortDescription("-Q")]
    PowerProfile_Qn,

    /// <summary>
    /// Полная мощность общая.
    /// </summary>
    [Description("Полная мощность общая")]
    [ShortDescription("S")]
    S,

    /// <summary>
    /// Полная мощность по фазе А.
    /// </summary>
    [Description("Полная мощность по фазе A")]
    [ShortDescription("Sᴀ")]
    SA,

    /// <summary>
    /// Полная мощность по фазе B.
    /// </summary>
    [Description("Полная мощность по фазе B")]
    [ShortDescription("Sʙ")]
    SB,

    /// <summary>
    /// Полная мощность по фазе С.
    /// </summary>
    [Description("Полная мощность по фазе C")]
    [ShortDescription("Sᴄ")]
    SC,

    /// <summary>
    /// Активная мощность общая.
    /// </summary>
    [Description("Активная мощность общая")]
    [ShortDescription("P")]
    ElectricCurrent_P,

    /// <summary>
    /// Активная мощность (положительная составляющая).
    /// </summary>
    [Description("Активная мощность (положительная составляющая)")]
    [ShortDescription("+P")]
    Pp,

    /// <summary>
    /// Активная мощность (отрицательная составляющая).
    /// </summary>
    [Description("Активная мощность (отрицательная составляющая)")]
    [ShortDescription("-P")]
    Pn,

    /// <summary>
    /// Активная мощность в прямом направлении по фазе А.
    /// </summary>
    [Description("Активная мощность в прямом направлении по фазе A")]
    [ShortDescription("Pᴀ")]
    PA,

    /// <summary>
    /// Активная мощность в прямом направлении по фазе B.
    /// </summary>
    [Description("Активная мощность в прямом направлении по фазе B")]
    [ShortDescription("Pʙ")]
    PB,

    /// <summary>
    /// Активная мощность в прямом направлении по фазе C.
    /// </summary>
    [Description("Активная мощность в прямом направлении по фазе C")]
    [ShortDescription("Pᴄ")]
    PC,

    /// <summary>
    /// Реактивная мощность общая.
    /// </summary>
    [Description("Реактивная мощность общая")]
    [ShortDescription("Q")]
    Q,

    /// <summary>
    /// Реактивная мощность общая (положительная составляющая).
    /// </summary>
    [Description("Реактивная мощность общая (положительная составляющая)")]
    [ShortDescription("+Q")]
    Qp,

    /// <summary>
    /// Реактивная мощность общая (отрицательная составляющая).
    /// </summary>
    [Description("Реактивная мощность общая (отрицательная составляющая)")]
    [ShortDescription("-Q")]
    Qn,

    /// <summary>
    /// Реактивная мощность в прямом направлении по фазе А.
    /// </summary>
    [Description("Реактивная мощность в прямом направлении по фазе A")]
    [ShortDescription("Qᴀ")]
    QA,

    /// <summary>
    /// Реактивная мощность в прямом направлении по фазе B.
    /// </summary>
    [Description("Реактивная мощность в прямом направлении по фазе B")]
    [ShortDescription("Qʙ")]
    QB,

    /// <summary>
    /// Реактивная мощность в прямом направлении по фазе C.
    /// </summary>
    [Description("Реактивная мощность в прямом направлении по фазе C")]
    [ShortDescription("Qᴄ")]
    QC,

    /// <summary>
    /// Напряжение среднефазовое.
    /// </summary>
    [Description("Напряжение среднефазовое")]
    [ShortDescription("U")]
    U,

    /// <summary>
    /// Напряжение по фазе А.
    /// </summary>
    [Description("Напряжение по фазе A")]
    [ShortDescription("Uᴀ")]
    UA,

    /// <summary>
    /// Напряжение по фазе B.
    /// </summary>
    [Description("Напряжение по фазе B")]
    [ShortDescription("Uʙ")]
    UB,

    /// <summary>
    /// Напряжение по фазе C.
    /// </summary>
    [Description("Напряжение по фазе C")]
    [ShortDescription("Uᴄ")]
    UC,

    /// <summary>
    /// Ток среднефазовый.
    /// </summary>
    [Description("Ток среднефазовый")]
    [ShortDescription("I")]
    I,

    /// <summary>
    /// Ток по фазе А.
    /// </summary>
    [Description("Ток по фазе A")]
    [ShortDescription("Iᴀ")]
    IA,

    /// <summary>
    /// Ток по фазе B.
    /// </summary>
    [Description("Ток по фазе B")]
    [ShortDescription("Iʙ")]
    IB,

    /// <summary>
    /// Ток по фазе С.
    /// </summary>
    [Description("Ток по фазе C")]
    [ShortDescription("Iᴄ")]
    IC,

    /// <summary>
    /// Угол между фазами напряжения A и B.
    /// </summary>
    [Description("Угол между фазами напряжения A и B")]
    [ShortDescription("φUᴀʙ")]
    PhiUAB,

    /// <summary>
    /// Угол между фазами напряжения A и C.
    /// </summary>
    [Description("Угол между фазами напряжения A и C")]
    [ShortDescription("φUᴀᴄ")]
    PhiUAC,

    /// <summary>
    /// Угол между фазами напряжения B и C.
    /// </summary>
    [Description("Угол между фазами напряжения B и C")]
    [ShortDescription("φUʙᴄ")]
    PhiUBC,

    /// <summary>
    /// Угол между напряжением и током по фазе A.
    /// </summary>
    [Description("Угол между напряжением и током по фазе A")]
    [ShortDescription("φUIᴀ")]
    PhiUIA,

    /// <summary>
    /// Угол между напряжением и током по фазе B.
    /// </summary>
    [Description("Угол между напряжением и током по фазе B")]
    [ShortDescription("φUIʙ")]
    PhiUIB,

    /// <summary>
    /// Угол между напряжением и током по фазе C.
    /// </summary>
    [Description("Угол между напряжением и током по фазе C")]
    [ShortDescription("φUIᴄ")]
    PhiUIC,

    /// <summary>
    /// Частота.
    /// </summary>
    [Description("Частота")]
    [ShortDescription("f")]
    Frequency,

    /// <summary>
    /// Коэффициент мощности.
    /// </summary>
    [Description("Коэффициент мощности")]
    [ShortDescription("Cosφ")]
    CosPhi,

    /// <summary>
    /// Коэффициент мощности фазы А.
    /// </summary>
    [Description("Коэффициент мощности фазы A")]
    [ShortDescription("Cosφ A")]
    CosPhiA,

    /// <summary>
    /// Коэффициент мощности фазы B.
    /// </summary>
    [Description("Коэффициент мощности фазы B")]
    [ShortDescription("Cosφ B")]
    CosPhiB,

    /// <summary>
    /// Коэффициент мощности фазы C.
    /// </summary>
    [Description("Коэффициент мощности фазы C")]
    [ShortDescription("Cosφ C")]
    CosPhiC,

    /// <summary>
    /// Баланс масс.
    /// </summary>
    [Description("Баланс масс")]
    [ShortDescription("%M")]
    M_balance,

    /// <summary>
    /// Уровень жидкости.
    /// </summary>
    [Description("Уровень жидкости")]
    [ShortDescription("h")]
    H,

    /// <summary>
    /// Внутренняя температура счетчика.
    /// </summary>
    [Description("Внутренняя температура счётчика")]
    [ShortDescription("Tвн")]
    T_internal,

    /// <summary>
    /// Температура регулирования.
    /// </summary>
    [Description("Температура регулирования")]
    [ShortDescription("Tрег")]
    T_control,

    /// <summary>
    /// Базовая температура.
    /// </summary>
    [Description("Базовая температура")]
    [ShortDescription("Tбаз")]
    T_base,

    /// <summary>
    /// Процент открытия клапана.
    /// </summary>
    [Description("Процент открытия клапана")]
    [ShortDescription("%клап")]
    ValvePercent,

    /// <summary>
    /// Коэффициент коррекции.
    /// </summary>
    [Description("Коэффициент коррекции")]
    [ShortDescription("CCorr")]
    CorrectionCoeff,
        
    /// <summary>
    /// Калорийность.
    /// </summary>
    [Description("Калорийность")]
    [ShortDescription("Калл")]
    CalorificValue,
        
    /// <summary>
    /// Относительная влажность.
    /// </summary>
    [Description("Относительная влажность")]
    [ShortDescription("Относительная влажность")]
    Humidity,
        
    /// <summary>
    /// Атмосферное давление.
    /// </summary>
    [Description("Атмосферное давление")]
    [ShortDescription("Атмосферное давление")]
    AtmospherePressure,

    /// <summary>
    /// Содержание CO2.
    /// </summary>
    [Description("Содержание CO2")]
    [ShortDescription("CO2")]
    CarbonDioxideContent,

    /// <summary>
    /// Содержание азота.
    /// </summary>
    [Description("Содержание азота")]
    [ShortDescription("N2")]
    NitrogenContent,
        
    /// <summary>
    /// Рабочий объем за время остановки счета.
    /// </summary>
    [Description("Рабочий объём за время остановки счёта")]
    [ShortDescription("Vраб ОС")]
    V_NoCount,
        
    /// <summary>
    /// Плотность в стандартных условиях.
    /// </summary>
    [Description("Плотность в стандартных условиях")]
    [ShortDescription("Roприв.")]
    DensityStd,

    /// <summary>
    /// Время, в течение которого, температура больше максимума.
    /// </summary>
    [Description("Время, в течение которого, температура больше максимума")]
    [ShortDescription("TTmax")]
    TempOverrunDuration,

    /// <summary>
    /// Время, в течение которого, температура меньше минимума.
    /// </summary>
    [Description("Время, в течение которого, температура меньше минимума")]
    [ShortDescription("TTmin")]
    TempUnderrunDuration,

    /// <summary>
    /// Время, в течение которого, давление больше максимума.
    /// </summary>
    [Description("Время, в течение которого, давление больше максимума")]
    [ShortDescription("TPmax")]
    PressOverrunDuration,
        
    /// <summary>
    /// Время, в течение которого, давление меньше минимума.
    /// </summary>
    [Description("Время, в течение которого, давление меньше минимума")]
    [ShortDescription("TPmin")]
    PressUnderrunDuration,

    /// <summary>
    /// Время, в течение которого, расход ниже порога отсечки.
    /// </summary>
    [Description("Время, в течение которого, расход ниже порога отсечки")]
    [ShortDescription("Thrmin")]
    FlowUnderrunThresholdDuration,
        
    /// <summary>
    /// Время недопустимого физического состояния газа.
    /// </summary>
    [Description("Время недопустимого физического состояния газа")]
    [ShortDescription("Tunacc")]
    UnacceptablePhysicalStateDuration,

    /// <summary>
    /// Калорийность (система регулирования).
    /// </summary>
    [Description("Калорийность")]
    [ShortDescription("Калл")]
    CalorificValueControl
}
