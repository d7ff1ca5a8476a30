/*
 * Defines the fixed catalogue of incident kinds as numbered IncidentType values that hold no
 * logic; their meaning comes from the values and from attributes, which can only be read through
 * reflection. Every member except None carries a System.ComponentModel Description with Russian
 * display text and an IncidentCategory attribute that sorts it into a group. Some groups also name
 * the measured DataParameter, and a few set bounds or data types. Most members also carry one
 * attribute limiting where the incident applies: a water, gas, electricity or any-resource kind,
 * or a SystemTypes set of systems. Every value is written out, so the number, not the declaration
 * order, identifies each kind.
 */
using Rallatro.Core.Diag;

namespace Rallatro.Diag
{
    /// <summary>
    /// Список возможных нештатных ситуаций.
    /// Он преднозначен для мониторинга состояния объекта учёта (сбор, отображение, формирование отчётов).
    /// </summary>
    /// <remarks>
    /// Не рекомендуется добавлять новые нештатные ситуации, а также изменять существующие.
    /// Так как это влечет за собой неправильное отображение ситуации для предыдущих версий ПО приложения.
    /// </remarks>
    public enum IncidentType
    {
        /// <summary>
        /// Zero value, so it is what default(IncidentType) and an unassigned field of this type
        /// hold. It is the only member with no attributes, so a Description or category lookup on
        /// it finds nothing.
        /// </summary>
        None = 0,

        /// <summary>
        /// Values 1 to 6 are three upper and lower bound pairs for flow, temperature and pressure.
        /// All are WaterResourceKind and MetrologyRange with no Parameter, so only the member and
        /// its Description tell the quantity apart. The gas equivalents are separate values (12, 13
        /// and 17 to 20), not these ones.
        /// </summary>
        [System.ComponentModel.Description("Выход расхода за верхний диапазон датчика")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        FlowGreaterThanMax = 1,

        [System.ComponentModel.Description("Выход расхода за нижний диапазон датчика")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory( IncidentCategory.MetrologyRange )]
        FlowLessThanMin = 2,

        [System.ComponentModel.Description("Выход температуры за верхний диапазон датчика")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        TempGreaterThanMax = 3,

        [System.ComponentModel.Description("Выход температуры за нижний диапазон датчика")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        TempLessThanMin = 4,

        [System.ComponentModel.Description("Выход давления за верхний диапазон датчика")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        PressGreaterThanMax = 5,

        [System.ComponentModel.Description("Выход давления за нижний диапазон датчика")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        PressLessThanMin = 6,

        /// <summary>
        /// Uses SystemTypes instead of a resource kind, with heat, hot water and cold water
        /// combined by bitwise OR into one set. It is one of exactly two Leaks members; the other
        /// is WaterDischarge (14), which lists the same three systems.
        /// </summary>
        [System.ComponentModel.Description("Утечка воды")]
        [Rallatro.Core.SystemTypes(Rallatro.Core.SystemType.Heat | Rallatro.Core.SystemType.HotWater | Rallatro.Core.SystemType.ColdWater)]
        [IncidentCategory(IncidentCategory.Leaks)]
        WaterLeak = 7,

        /// <summary>
        /// First OperatingMode member. Every OperatingMode, DayMode and DayDeviation member names a
        /// DataParameter, and no member of any other category does. The same P reappears on
        /// DayGasPressOutOfRange (110) under DayMode, so the parameter alone does not identify a
        /// member; the category is needed as well.
        /// </summary>
        [System.ComponentModel.Description("Выход давления газа из режима")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.P)]
        GasPressOutOfRange = 8,

        /// <summary>
        /// ContractLoads has exactly two members, this one and ContractConsumptionExceed (10). Both
        /// use AnyResourceKind, so they apply regardless of resource and are told apart only by
        /// value and Description.
        /// </summary>
        [System.ComponentModel.Description("Превышение лимита на потребление")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.ContractLoads)]
        LimitConsumptionExceed = 9,

        [System.ComponentModel.Description("Превышение договорной нагрузки")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.ContractLoads)]
        ContractConsumptionExceed = 10,

        /// <summary>
        /// ExploitationMode members name no DataParameter. The only extra argument anywhere in this
        /// category is the DataTypes value on TotalsReset (122). This member applies to any
        /// resource.
        /// </summary>
        [System.ComponentModel.Description("Получены недостоверные данные")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        BadDataReceived = 11,

        /// <summary>
        /// Gas flow bounds, 12 and 13. The gas temperature and pressure bounds sit at 17 to 20, so
        /// the gas metrology members do not form one contiguous numeric span. Grouping must read
        /// the attributes rather than value ranges.
        /// </summary>
        [System.ComponentModel.Description("Выход расхода газа за верхний диапазон датчика")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        GasFlowOverrun = 12,

        [System.ComponentModel.Description("Выход расхода газа за нижний диапазон датчика")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        GasFlowUnderrun = 13,

        /// <summary>
        /// Shares WaterLeak's category and its three-system SystemTypes set, so the two Leaks
        /// members differ only in value and Description.
        /// </summary>
        [System.ComponentModel.Description("Порыв / сброс")]
        [Rallatro.Core.SystemTypes(Rallatro.Core.SystemType.Heat | Rallatro.Core.SystemType.HotWater | Rallatro.Core.SystemType.ColdWater)]
        [IncidentCategory(IncidentCategory.Leaks)]
        WaterDischarge = 14,

        /// <summary>
        /// Restricted to the heat system alone. TemperatureCompliance holds 15, 16 and
        /// ReturnUnderheat (100), one example of a category whose members are spread across the
        /// numbering.
        /// </summary>
        [System.ComponentModel.Description("Температура подающей магистрали вне диапазона температурного графика")]
        [Rallatro.Core.SystemTypes(Rallatro.Core.SystemType.Heat)]
        [IncidentCategory(IncidentCategory.TemperatureCompliance)]
        InletTempOutOfContractRange = 15,

        [System.ComponentModel.Description("Перегрев обратной магистрали")]
        [Rallatro.Core.SystemTypes(Rallatro.Core.SystemType.Heat)]
        [IncidentCategory(IncidentCategory.TemperatureCompliance)]
        ReturnOverheat = 16,

        /// <summary>
        /// Gas temperature and pressure bounds, 17 to 20. They follow the same over/under pattern
        /// as water values 3 to 6 but carry GasResourceKind and have their own values.
        /// </summary>
        [System.ComponentModel.Description("Выход температуры газа за верхний диапазон датчика")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        GasTempOverrun = 17,

        [System.ComponentModel.Description("Выход температуры газа за нижний диапазон датчика")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        GasTempUnderrun = 18,

        [System.ComponentModel.Description("Выход давления газа за верхний диапазон датчика")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        GasPressOverrun = 19,

        [System.ComponentModel.Description("Выход давления газа за нижний диапазон датчика")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.MetrologyRange)]
        GasPressUnderrun = 20,

        /// <summary>
        /// Parameter T is shared with DayGasTempOutOfRange (111). The OperatingMode or DayMode
        /// category is what separates the running check from the daily one.
        /// </summary>
        [System.ComponentModel.Description("Выход температуры газа из режима")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.T)]
        GasTempOutOfRange = 21,

        /// <summary>
        /// Two water ExploitationMode members, 22 and 23, with no parameter. Only the value and
        /// Description distinguish a negative mass flow from a negative draw-off.
        /// </summary>
        [System.ComponentModel.Description("Отрицательный массовый расход")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        NegativeMass = 22,

        [System.ComponentModel.Description("Отрицательный водоразбор")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        NegativeMassConsumption = 23,

        /// <summary>
        /// The only member in the Custom category. It applies to any resource.
        /// </summary>
        [System.ComponentModel.Description("Пользовательская нештатная ситуация")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.Custom)]
        Custom = 24,

        /// <summary>
        /// Mass imbalance for a metering point (25) and for the whole metered object,
        /// NodeMassImbalance (36). Both are water ExploitationMode members with no parameter, so
        /// value and Description are the only distinction.
        /// </summary>
        [System.ComponentModel.Description("Нарушение баланса масс по точке учета")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        MeasurePointMassImbalance = 25,

        /// <summary>
        /// Any-resource ExploitationMode member with no parameter. DayWorktimeOutOfRange (79) is a
        /// separate water DayMode member bound to NormalOperationDuration.
        /// </summary>
        [System.ComponentModel.Description("Неполное время наработки")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        SmallWorkTime = 26,

        /// <summary>
        /// T_delta is also the parameter of DayTempDeltaOutOfRange (85) under DayMode. Code pairing
        /// a running check with its daily counterpart has to match on parameter and category
        /// together.
        /// </summary>
        [System.ComponentModel.Description("Разница температур в контуре циркуляции вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.T_delta)]
        TempDifferenceOutOfRange = 27,

        /// <summary>
        /// Values 28 to 33 are inlet/outlet pairs for mass, temperature and pressure, with _in and
        /// _out parameters. The matching volume pair is not here but at 41 and 42.
        /// </summary>
        [System.ComponentModel.Description("Выход массового расхода из режима на подающей магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.M_in)]
        InletMassOutOfRange = 28,

        [System.ComponentModel.Description("Выход массового расхода из режима на обратной магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.M_out)]
        OutletMassOutOfRange = 29,

        [System.ComponentModel.Description("Выход температуры из режима на подающей магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.T_in)]
        InletTempOutOfRange = 30,

        [System.ComponentModel.Description("Выход температуры из режима на обратной магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.T_out)]
        OutletTempOutOfRange = 31,

        [System.ComponentModel.Description("Выход давления из режима на подающей магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.P_in)]
        InletPressOutOfRange = 32,

        [System.ComponentModel.Description("Выход давления из режима на обратной магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.P_out)]
        OutletPressOutOfRange = 33,

        /// <summary>
        /// Constant substitution in the hourly archive. Its daily-archive counterpart is
        /// ConstantSubstitution (45), whose name has no Day prefix. Both are any-resource
        /// ExploitationMode members, so only the value and Description separate hourly from daily.
        /// </summary>
        [System.ComponentModel.Description("Подстановка констант вместо реальных значений в часовом архиве")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        HourConstantSubstitution = 34,

        /// <summary>
        /// First DayMode member, numbered 35, far from the main DayMode run at 73 to 90. Q_delta is
        /// also the parameter of DayConsumptionOutOfAverage_Q (91) under DayDeviation.
        /// </summary>
        [System.ComponentModel.Description("Выход теплоснабжения / теплопотребления из режима")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.Q_delta)]
        HeatConsumptionOutOfRange = 35,

        [System.ComponentModel.Description("Нарушение баланса масс по объекту учета")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        NodeMassImbalance = 36,

        /// <summary>
        /// The only member in the Signaling category.
        /// </summary>
        [System.ComponentModel.Description("Датчик сухого контакта")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.Signaling)]
        DryContactStateChanged = 37,

        /// <summary>
        /// Equipment holds 38, 39, 40, 44 and 47, and every one of them uses AnyResourceKind.
        /// </summary>
        [System.ComponentModel.Description("Низкий заряд батареи")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.Equipment)]
        LowBattery = 38,

        [System.ComponentModel.Description("Ошибки в работе устройства")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.Equipment)]
        HardwareErrors = 39,

        [System.ComponentModel.Description("Данные от устройства не получены")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.Equipment)]
        InaccessibleDevice = 40,

        /// <summary>
        /// V_in and V_out appear here under OperatingMode, again at 75 and 76 under DayMode, and at
        /// 95 and 96 under DayDeviation. Each parameter therefore maps to up to three members, one
        /// per category.
        /// </summary>
        [System.ComponentModel.Description("Выход объемного расхода из режима на подающей магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.V_in)]
        InletVolumeOutOfRange = 41,

        [System.ComponentModel.Description("Выход объемного расхода из режима на обратной магистрали")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.V_out)]
        OutletVolumeOutOfRange = 42,

        /// <summary>
        /// Water ExploitationMode member with no parameter.
        /// </summary>
        [System.ComponentModel.Description("Неисправность расходомеров")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        FlowMeterMalfunction = 43,

        [System.ComponentModel.Description("Разница во времени между системой и устройством превышает допустимую")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.Equipment)]
        DeviceTimeDiffersTooMuch = 44,

        /// <summary>
        /// Daily-archive counterpart of HourConstantSubstitution (34).
        /// </summary>
        [System.ComponentModel.Description("Подстановка констант вместо реальных значений в суточном архиве")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        ConstantSubstitution = 45,

        /// <summary>
        /// P_delta is shared by this water member, GasPressDeltaOutOfRange (77) and
        /// DayPressDeltaOutOfRange (90). Values 46 and 77 have the same category and parameter, so
        /// only the resource-kind attribute tells them apart.
        /// </summary>
        [System.ComponentModel.Description("Перепад давления вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.P_delta)]
        PressDifferenceOutOfRange = 46,

        [System.ComponentModel.Description("Изменилась база настроек устройства")]
        [Rallatro.Core.AnyResourceKind]
        [IncidentCategory(IncidentCategory.Equipment)]
        DeviceDatabaseChanged = 47,

        /// <summary>
        /// Circulation-loop mass and volume differences, 48 and 49. M_delta returns at 82 and 92,
        /// and V_delta at 73 and 93.
        /// </summary>
        [System.ComponentModel.Description("Разница масс в контуре циркуляции вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.M_delta)]
        MassDeltaOutOfRange = 48,

        [System.ComponentModel.Description("Разница объёмов в контуре циркуляции вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.V_delta)]
        VolumeDeltaOutOfRange = 49,

        /// <summary>
        /// Gas volume parameters V and V_std. They are reused by the DayMode members 112 and 113,
        /// which also set Min and Max.
        /// </summary>
        [System.ComponentModel.Description("Объём газа вне диапазона")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.V)]
        GasVolumeOutOfRange = 50,

        [System.ComponentModel.Description("Приведённый объём газа вне диапазона")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.V_std)]
        GasStdVolumeOutOfRange = 51,

        /// <summary>
        /// Values 52 to 72 are electricity OperatingMode members. Current, voltage, power factor,
        /// active power and reactive power each have a total plus phases A, B and C, four members
        /// per quantity, and each has its own parameter. Frequency (64) has a single member.
        /// </summary>
        [System.ComponentModel.Description("Выход тока из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.I)]
        ElectricCurrentOutOfRange = 52,

        [System.ComponentModel.Description("Выход тока по фазе A из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.IA)]
        ElectricCurrentAOutOfRange = 53,

        [System.ComponentModel.Description("Выход тока по фазе B из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.IB)]
        ElectricCurrentBOutOfRange = 54,

        [System.ComponentModel.Description("Выход тока по фазе C из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.IC)]
        ElectricCurrentCOutOfRange = 55,

        [System.ComponentModel.Description("Выход напряжения из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.U)]
        ElectricVoltageOutOfRange = 56,

        [System.ComponentModel.Description("Выход напряжения по фазе A из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.UA)]
        ElectricVoltageAOutOfRange = 57,

        [System.ComponentModel.Description("Выход напряжения по фазе B из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.UB)]
        ElectricVoltageBOutOfRange = 58,

        [System.ComponentModel.Description("Выход напряжения по фазе C из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.UC)]
        ElectricVoltageCOutOfRange = 59,

        [System.ComponentModel.Description("Выход коэффициента мощности из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.CosPhi)]
        CosPhiOutOfRange = 60,

        [System.ComponentModel.Description("Выход коэффициента мощности по фазе A из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.CosPhiA)]
        CosPhiAOutOfRange = 61,

        [System.ComponentModel.Description("Выход коэффициента мощности по фазе B из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.CosPhiB)]
        CosPhiBOutOfRange = 62,

        [System.ComponentModel.Description("Выход коэффициента мощности по фазе C из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.CosPhiC)]
        CosPhiCOutOfRange = 63,

        [System.ComponentModel.Description("Выход частоты тока из рабочего режима")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.Frequency)]
        FrequencyOutOfRange = 64,

        /// <summary>
        /// Total active power uses ElectricCurrent_P, which is a different parameter from the P
        /// used by the gas pressure members 8 and 110. The phase members use PA, PB and PC.
        /// </summary>
        [System.ComponentModel.Description("Активная мощность вне диапазона")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.ElectricCurrent_P)]
        ActivePowerOutOfRange = 65,

        [System.ComponentModel.Description("Активная мощность по фазе A вне диапазона")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.PA)]
        ActivePowerOutOfRange_A = 66,

        [System.ComponentModel.Description("Активная мощность по фазе B вне диапазона")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.PB)]
        ActivePowerOutOfRange_B = 67,

        [System.ComponentModel.Description("Активная мощность по фазе C вне диапазона")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.PC)]
        ActivePowerOutOfRange_C = 68,

        /// <summary>
        /// Values 69 to 72 list IncidentCategory before ElectricityResourceKind. The order of
        /// attributes has no meaning in C#, so these match the other electricity members.
        /// </summary>
        [System.ComponentModel.Description("Реактивная мощность вне диапазона")]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.Q)]
        [Rallatro.Core.ElectricityResourceKind]
        ReactivePowerOutOfRange = 69,

        [System.ComponentModel.Description("Реактивная мощность по фазе A вне диапазона")]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.QA)]
        [Rallatro.Core.ElectricityResourceKind]
        ReactivePowerOutOfRange_A = 70,

        [System.ComponentModel.Description("Реактивная мощность по фазе B вне диапазона")]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.QB)]
        [Rallatro.Core.ElectricityResourceKind]
        ReactivePowerOutOfRange_B = 71,

        [System.ComponentModel.Description("Реактивная мощность по фазе C вне диапазона")]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.QC)]
        [Rallatro.Core.ElectricityResourceKind]
        ReactivePowerOutOfRange_C = 72,

        /// <summary>
        /// Start of the main DayMode run, 73 to 90. V_delta is also the parameter of OperatingMode
        /// 49 and DayDeviation 93.
        /// </summary>
        [System.ComponentModel.Description("Суточный объёмный расход вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.V_delta)]
        DayVolumeDeltaOutOfRange = 73,

        /// <summary>
        /// Daily active energy parameter Ap. DayConsumptionOutOfAverage_Ap (94) reuses it under
        /// DayDeviation.
        /// </summary>
        [System.ComponentModel.Description("Суточное потребление активной электроэнергии вне диапазона")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.Ap)]
        DayActivePowerOutOfRange = 74,

        [System.ComponentModel.Description("Суточный объём по подающей магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.V_in)]
        DayInletVolumeOutOfRange = 75,

        [System.ComponentModel.Description("Суточный объём по обратной магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.V_out)]
        DayOutletVolumeOutOfRange = 76,

        [System.ComponentModel.Description("Перепад давления газа вне диапазона")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.P_delta)]
        GasPressDeltaOutOfRange = 77,

        /// <summary>
        /// Indoor temperature parameter T_indoor, attached to WaterResourceKind.
        /// </summary>
        [System.ComponentModel.Description("Температура внутри помещения вне диапазона.")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.T_indoor)]
        WaterTIndoorOutOfRange = 78,

        /// <summary>
        /// Water DayMode member bound to NormalOperationDuration, unlike SmallWorkTime (26), which
        /// has no parameter.
        /// </summary>
        [System.ComponentModel.Description("Время нормальной работы за сутки вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.NormalOperationDuration)]
        DayWorktimeOutOfRange = 79,

        [System.ComponentModel.Description("Суточная масса по подающей магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.M_in)]
        DayFlowMassOutOfRange = 80,

        [System.ComponentModel.Description("Суточная масса по обратной магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.M_out)]
        DayReturnMassOutOfRange = 81,

        [System.ComponentModel.Description("Суточная разность масс вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.M_delta)]
        DayMassDeltaOutOfRange = 82,

        [System.ComponentModel.Description("Суточная температура по подающей магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.T_in)]
        DayFlowTempOutOfRange = 83,

        [System.ComponentModel.Description("Суточная температура по обратной магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.T_out)]
        DayReturnTempOutOfRange = 84,

        [System.ComponentModel.Description("Суточная разность температур вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.T_delta)]
        DayTempDeltaOutOfRange = 85,

        [System.ComponentModel.Description("Суточное тепло по подающей магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.Q_in)]
        DayFlowHeatOutOfRange = 86,

        [System.ComponentModel.Description("Суточное тепло по обратной магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.Q_out)]
        DayReturnHeatOutOfRange = 87,

        [System.ComponentModel.Description("Суточное давление по подающей магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.P_in)]
        DayFlowPressOutOfRange = 88,

        [System.ComponentModel.Description("Суточное давление по обратной магистрали вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.P_out)]
        DayReturnPressOutOfRange = 89,

        /// <summary>
        /// The only member carrying two resource-kind attributes, water and gas. A lookup that
        /// reads just one resource-kind attribute could see either one.
        /// </summary>
        [System.ComponentModel.Description("Суточный перепад давления вне диапазона")]
        [Rallatro.Core.WaterResourceKind]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.P_delta)]
        DayPressDeltaOutOfRange = 90,

        /// <summary>
        /// Values 91 to 98 form the DayDeviation group. Each one reuses a parameter from a DayMode
        /// or OperatingMode member; for example, Q_delta matches 35 and M_delta matches 82.
        /// Description comes after the resource kind here, which has no effect.
        /// </summary>
        [Rallatro.Core.WaterResourceKind]
        [System.ComponentModel.Description("Суточное теплопотребление отклонилось от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.Q_delta)]
        DayConsumptionOutOfAverage_Q = 91,

        [Rallatro.Core.WaterResourceKind]
        [System.ComponentModel.Description("Суточный массовый водоразбор отклонился от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.M_delta)]
        DayConsumptionOutOfAverage_M = 92,

        [Rallatro.Core.WaterResourceKind]
        [System.ComponentModel.Description("Суточный объёмный водоразбор отклонился от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.V_delta)]
        DayConsumptionOutOfAverage_V = 93,

        /// <summary>
        /// The only electricity member in DayDeviation.
        /// </summary>
        [Rallatro.Core.ElectricityResourceKind]
        [System.ComponentModel.Description("Суточный активная электроэнергия отклонилась от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.Ap)]
        DayConsumptionOutOfAverage_Ap = 94,

        [Rallatro.Core.WaterResourceKind]
        [System.ComponentModel.Description("Суточный объём по подающей магистрали отклонился от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.V_in)]
        DayConsumptionOutOfAverage_Vin = 95,

        [Rallatro.Core.WaterResourceKind]
        [System.ComponentModel.Description("Суточный объём по обратной магистрали отклонился от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.V_out)]
        DayConsumptionOutOfAverage_Vout = 96,

        [Rallatro.Core.WaterResourceKind]
        [System.ComponentModel.Description("Суточная масса по подающей магистрали отклонилась от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.M_in)]
        DayConsumptionOutOfAverage_Min = 97,

        [Rallatro.Core.WaterResourceKind]
        [System.ComponentModel.Description("Суточная масса по обратной магистрали отклонилась от среднего значения за период")]
        [IncidentCategory(IncidentCategory.DayDeviation, Parameter= Rallatro.Data.DataParameter.M_out)]
        DayConsumptionOutOfAverage_Mout = 98,

        /// <summary>
        /// Device internal temperature parameter T_internal, attached to ElectricityResourceKind.
        /// </summary>
        [System.ComponentModel.Description("Внутренняя температура прибора вне диапазона")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.T_internal)]
        InternalTempOutOfRange = 99,

        /// <summary>
        /// Counterpart of ReturnOverheat (16), with the same heat-only SystemTypes and
        /// TemperatureCompliance category.
        /// </summary>
        [System.ComponentModel.Description("Недогрев обратной магистрали")]
        [Rallatro.Core.SystemTypes(Rallatro.Core.SystemType.Heat)]
        [IncidentCategory(IncidentCategory.TemperatureCompliance)]
        ReturnUnderheat = 100,

        /// <summary>
        /// Liquid level parameter H, attached to WaterResourceKind.
        /// </summary>
        [System.ComponentModel.Description("Выход уровня жидкости из рабочего режима")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.H)]
        LevelOutOfRange = 101,

        /// <summary>
        /// AtmospherePressure is also the parameter of DayAtmospherePressureOutOfRange (103) under
        /// DayMode.
        /// </summary>
        [System.ComponentModel.Description("Выход барометрического давления из рабочего режима")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.OperatingMode, Parameter = Rallatro.Data.DataParameter.AtmospherePressure)]
        AtmospherePressureOutOfRange = 102,

        /// <summary>
        /// Exactly four members pass Min and Max to IncidentCategory: this one with -5 and 5, 111
        /// with -100 and 1000, and 112 and 113 with -1000000 and 1000000. All four are gas DayMode
        /// members. The other members leave Min and Max at the attribute's own default.
        /// </summary>
        [System.ComponentModel.Description("Суточное барометрическое давление вне диапазона")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.AtmospherePressure, Min = -5, Max = 5)]
        DayAtmospherePressureOutOfRange = 103,

        /// <summary>
        /// Electricity ExploitationMode member with no parameter.
        /// </summary>
        [System.ComponentModel.Description("Превышение активной нагрузки над реактивной")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        ReactivePowerExceedsActive = 104,

        /// <summary>
        /// Room has exactly three members, 105 to 107. The cold and hot water members both use
        /// WaterResourceKind, so only the value tells them apart.
        /// </summary>
        [System.ComponentModel.Description("Нет расхода холодной воды")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.Room)]
        RoomColdWaterMeterMalfunction = 105,

        [System.ComponentModel.Description("Нет расхода горячей воды")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.Room)]
        RoomHotWaterMeterMalfunction = 106,

        [System.ComponentModel.Description("Нет потребления электричества")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.Room)]
        RoomElectricMeterMalfunction = 107,

        /// <summary>
        /// PowerSourceImbalance holds 108 and 115 to 120. Values 108 and 115 to 117 all use
        /// WaterResourceKind, so heat, hot water and cold water balances are distinguished only by
        /// value.
        /// </summary>
        [System.ComponentModel.Description("Нарушение баланса по источнику")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.PowerSourceImbalance)]
        PowerSourceImbalance = 108,

        /// <summary>
        /// Water ExploitationMode member with no parameter.
        /// </summary>
        [System.ComponentModel.Description("Превышение часового небаланса за период")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        HourImbalanceOverrun = 109,

        /// <summary>
        /// Values 110 to 113 are the gas DayMode counterparts of OperatingMode 8, 21, 50 and 51 and
        /// use the same parameters. This one is the only one of the four without Min and Max.
        /// </summary>
        [System.ComponentModel.Description("Давление газа вне суточного режима")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.P)]
        DayGasPressOutOfRange = 110,

        [System.ComponentModel.Description("Температура газа вне суточного режима")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.T, Min = -100, Max = 1000)]
        DayGasTempOutOfRange = 111,

        [System.ComponentModel.Description("Объём газа вне суточного режима")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.V, Min = -1000000, Max = 1000000)]
        DayGasVolumeOutOfRange = 112,

        [System.ComponentModel.Description("Приведённый объём газа вне суточного режима")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.DayMode, Parameter = Rallatro.Data.DataParameter.V_std, Min = -1000000, Max = 1000000)]
        DayGasStdVolumeOutOfRange = 113,

        /// <summary>
        /// Water ExploitationMode member with no parameter.
        /// </summary>
        [System.ComponentModel.Description("Отрицательная разность температур")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        NegativeDeltaT = 114,

        [System.ComponentModel.Description("Нарушение баланса тепла по источнику")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.PowerSourceImbalance)]
        PowerSourceImbalanceHeat = 115,

        [System.ComponentModel.Description("Нарушение баланса ГВС по источнику")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.PowerSourceImbalance)]
        PowerSourceImbalanceHotWater = 116,

        [System.ComponentModel.Description("Нарушение баланса ХВС по источнику")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.PowerSourceImbalance)]
        PowerSourceImbalanceColdWater = 117,

        [System.ComponentModel.Description("Нарушение баланса электроэнергии по источнику")]
        [Rallatro.Core.ElectricityResourceKind]
        [IncidentCategory(IncidentCategory.PowerSourceImbalance)]
        PowerSourceImbalanceElectricity = 118,

        [System.ComponentModel.Description("Нарушение баланса газа по источнику")]
        [Rallatro.Core.GasResourceKind]
        [IncidentCategory(IncidentCategory.PowerSourceImbalance)]
        PowerSourceImbalanceGas = 119,

        [System.ComponentModel.Description("Нарушение баланса пара по источнику")]
        [IncidentCategory(IncidentCategory.PowerSourceImbalance)]
        PowerSourceImbalanceSteam = 120,

        /// <summary>
        /// Water ExploitationMode member with no parameter.
        /// </summary>
        [System.ComponentModel.Description("Отклонение Т1 от средней по подъезду")]
        [Rallatro.Core.WaterResourceKind]
        [IncidentCategory(IncidentCategory.ExploitationMode)]
        TInEntranceDeviation = 121,

        /// <summary>
        /// The only member whose IncidentCategory sets DataTypes, here Totals. At 122 it is the
        /// highest value, so a new member would take 123.
        /// </summary>
        [System.ComponentModel.Description("Сброс интеграторов")]
        [Rallatro.Core.AnyResourceKind]
        [Rallatro.Core.Diag.IncidentCategory(IncidentCategory.ExploitationMode, DataTypes = Data.DeviceDataType.Totals)]
        TotalsReset = 122,
    }
}
