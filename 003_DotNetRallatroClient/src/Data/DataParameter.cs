/*
 * Builds and serves a fixed catalogue of descriptors. For each data parameter, a descriptor says
 * which resources, metering system types and record types carry it, which flag holds its value in
 * each kind of record, and what its column names, units and additivity are. The static constructor
 * creates every system descriptor once through the internal constructor. That constructor checks
 * the record-value combinations and derives resource kinds, system types, record types and
 * defaults from its arguments. The results are indexed by parameter in a private dictionary and
 * exposed as the read-only Params list and the Instance store built from it, while FromUser
 * creates descriptors in the user id range that are never added to that dictionary.
 */
using Rallatro.Core;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rallatro.Data
{
    /// <summary>
    /// Дескриптор параметра данных.
    /// </summary>
    public class DataParameterDescriptor
    {
        /// <summary>
        /// Идентификатор начала диапазона пользовательских дескрипторов.
        /// </summary>
        public const int UserDescriptorStartId = 100000;

        /// <summary>
        /// Список параметров.
        /// </summary>
        private static Dictionary<DataParameter, DataParameterDescriptor> list;

        /// <summary>
        /// Получает экземпляр хранилища дескрипторов параметров данных.
        /// </summary>
        public static IDataParameterDescriptorsStore Instance { get; }

        /// <summary>
        /// Получает идентификатор дескриптора параметра данных.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Получает параметр данных.
        /// </summary>
        public DataParameter DataParameter { get; private set; }
        
        /// <summary>
        /// Получает системное имя дескриптора параметра данных.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Получает название дескриптора параметра данных.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Получает краткое название дескриптора параметра данных.
        /// </summary>
        public string ShortTitle { get; private set; }

        /// <summary>
        /// Получает полное название дескриптора параметра данных.
        /// </summary>
        public string FullTitle { get; private set; }

        /// <summary>
        /// Получает набор типовых параметров данных по воде.
        /// </summary>
        public WaterRecordValues WaterValue { get; private set; }

        /// <summary>
        /// Получает набор типовых параметров данных по газу.
        /// </summary>
        public GasRecordValues GasValue { get; private set; }

        /// <summary>
        /// Получает набор типовых параметров данных по электричеству.
        /// </summary>
        public ElectricRecordValues ElectricValue { get; private set; }

        /// <summary>
        /// Получает набор типовых параметров данных по электричеству (профиль мощности).
        /// </summary>
        public ElectricPowerRecordValues ElectricPowerValue { get; private set; }

        /// <summary>
        /// Получает набор типовых параметров данных по электричеству (текущие).
        /// </summary>
        public ElectricCurrentsRecordValues ElectricCurrentsValue { get; private set; }

        /// <summary>
        /// Получает типы систем учёта.
        /// </summary>
        public SystemType SystemTypes { get; private set; }

        /// <summary>
        /// Получает энергоресурсы.
        /// </summary>
        public ResourceKind ResourceKinds { get; private set; }

        /// <summary>
        /// Получает вид значений - тип записи, содержащий значения параметра.
        /// </summary>
        public ElectricValueType ElectricValueType { get; }

        /// <summary>
        /// Получает категорию параметра данных.
        /// </summary>
        public DataParameterCategory Category { get; private set; }

        /// <summary>
        /// Получает дескриптор категории параметра данных.
        /// </summary>
        public DataParameterCategoryDescriptor CategoryDescriptor { get; private set; }

        /// <summary>
        /// Получает признак, что параметр хранится в EAV.
        /// </summary>
        public bool IsEav { get; private set; }

        /// <summary>
        /// Получает название столбца.
        /// </summary>
        public string FieldName { get; private set; }

        /// <summary>
        /// Получает названи столбца в отчётах.
        /// </summary>
        public string ReportFieldName { get; private set; }

        /// <summary>
        /// Получает признак аддитивности параметра.
        /// </summary>
        public bool IsAdditive { get; private set; }

        /// <summary>
        /// Получает фазу электричества.
        /// </summary>
        public ElectricPhase ElectricPhase { get; private set; }

        /// <summary>
        /// Получает ориентацию трубопровода в УВ.
        /// </summary>
        public WaterPipe WaterPipe { get; private set; }

        /// <summary>
        /// Получет множество типов обслуживаемых записей данных.
        /// </summary>
        public HashSet<DataRecordType> RecordTypes { get; } = new HashSet<DataRecordType>();

        /// <summary>
        /// Получает единицу измерения параметра по умолчанию.
        /// </summary>
        public Unit SystemUnit { get; private set; }

        /// <summary>
        /// Получает допустимые единицы измерения параметра.
        /// </summary>
        public Unit[] ValidUnits { get; }

        /// <summary>
        /// Получает название единицу измерения параметра по умолчанию.
        /// </summary>
        public string SystemUnitTitle { get; private set; }

        /// <summary>
        /// Получает признак, что параметр является единицей времени работы.
        /// </summary>
        public bool IsWorkTime { get; private set; }

        /// <summary>
        /// Получает признак, что параметр является пользовательским.
        /// </summary>
        public bool IsUser { get; private set; }

        /// <summary>
        /// Derives every computed property from the arguments in a fixed order: validation,
        /// identity and titles, record-value sets, then resources, system types and record types
        /// from those sets, then column names, category defaults and an explicit systemTypes
        /// override. Within this class its callers are the static constructor and FromUser, so
        /// every descriptor shown here passes the same checks. Null or default arguments fall back
        /// to the enum member name, its description extensions or the category descriptor.
        /// </summary>
        internal DataParameterDescriptor(DataParameter parameter,
            DataParameterCategory category = DataParameterCategory.None,
            WaterRecordValues waterValue = WaterRecordValues.None, GasRecordValues gasValue = GasRecordValues.None,
            ElectricRecordValues electricValue = ElectricRecordValues.None,
            ElectricPowerRecordValues electricPowerValue = ElectricPowerRecordValues.None,
            ElectricCurrentsRecordValues electricCurrentsValue = ElectricCurrentsRecordValues.None,
            string fieldName = null, string reportFieldName = null,
            bool isEav = false, bool? isAdditive = null, 
            ElectricPhase electricPhase = ElectricPhase.None,
            WaterPipe waterPipe = WaterPipe.None,
            Unit[] validUnits = null, SystemType systemTypes = SystemType.None,
            int? id = null, string name = null, string title = null, string shortTitle = null)
        {
            // DataParameter.None is accepted only together with an id of at least
            // UserDescriptorStartId. For example, None with id 100005 passes and yields a user
            // descriptor, while None with id 42 or with no id throws ArgumentException.
            if (parameter == DataParameter.None && (!id.HasValue || id.Value < UserDescriptorStartId))
                throw new ArgumentException("Параметр для системного дескриптора должен быть задан.", nameof(parameter));

            // A power-profile parameter may not also carry water, gas or electric-currents values.
            // Archive electric values (electricValue) are not part of this check, so they can be
            // combined with a power-profile set.
            if (electricPowerValue != ElectricPowerRecordValues.None &&
                (waterValue != WaterRecordValues.None || gasValue != GasRecordValues.None || electricCurrentsValue != ElectricCurrentsRecordValues.None))
            {
                throw new ArgumentException("Параметр профиля мощности не может относится также и к другим ресурсам или текущим данным.");
            }

            // The matching rule for currents: a non-None electricCurrentsValue excludes water, gas
            // and power-profile values. Together with the previous check, this means at most one
            // of the power-profile and currents sets is non-None on any descriptor.
            if (electricCurrentsValue != ElectricCurrentsRecordValues.None &&
                (waterValue != WaterRecordValues.None || gasValue != GasRecordValues.None || electricPowerValue != ElectricPowerRecordValues.None))
            {
                throw new ArgumentException("Параметр текущих данных по электричеству не может относится также и к другим ресурсам или профилю мощности.");
            }

            DataParameter = parameter;
            // Without an explicit id, the integer value of the enum member becomes the id. System
            // descriptors therefore share their numbering with DataParameter, which is what lets
            // Get(int) map an id back by casting.
            Id = id ?? (int)DataParameter;
            Category = category;
            // User status depends only on the id range, not on the parameter: any explicit id of
            // 100000 or more marks the descriptor as user-defined, and an absent id never does.
            IsUser = id.HasValue && id.Value >= UserDescriptorStartId;
            // Name falls back to the enum member name. For a descriptor built with
            // DataParameter.None and a null name, this is the name of the None member.
            Name = name ?? parameter.ToString();
            // Title and ShortTitle fall back to the GetDescription and GetShortDescription
            // extensions on the parameter when no text is given.
            Title = title ?? parameter.GetDescription();
            ShortTitle = shortTitle ?? parameter.GetShortDescription();
            // FullTitle is built once here from the final short title and title. String
            // concatenation treats a null part as empty, so the result is never null, even when
            // both titles are null.
            FullTitle = ShortTitle + " - " + Title;
            WaterValue = waterValue;
            GasValue = gasValue;
            ElectricValue = electricValue;
            ElectricPowerValue = electricPowerValue;
            // The five record-value sets are stored exactly as given; GetValueId later picks one
            // of them by record type.
            ElectricCurrentsValue = electricCurrentsValue;

            // Each non-None record-value set adds its resource, the system types that can carry it
            // and the record types it appears in. Results are combined with OR and UnionWith, so
            // T_outdoor, which has both water and gas values, collects Water and Gas, the six
            // water-side system types plus Gas, and six record types.
            if (waterValue != WaterRecordValues.None)
            {
                ResourceKinds |= ResourceKind.Water;
                // Water values make the descriptor available to six system types at once. A later
                // systemTypes argument replaces this whole set instead of intersecting with it.
                SystemTypes |= SystemType.Heat | SystemType.HotWater |
                    SystemType.ColdWater | SystemType.Steam | SystemType.Sewage | SystemType.Control;
                // These are the same three water record types that GetValueId maps to WaterValue.
                RecordTypes.UnionWith(new[] { DataRecordType.WaterCurrentsRecord, DataRecordType.WaterTotalsRecord, DataRecordType.WaterConsumptionRecord });
            }
            if (gasValue != GasRecordValues.None)
            {
                // Gas values add only SystemType.Gas and the three gas record types that
                // GetValueId maps to GasValue.
                ResourceKinds |= ResourceKind.Gas;
                SystemTypes |= SystemType.Gas;
                RecordTypes.UnionWith(new[] { DataRecordType.GasCurrentsRecord, DataRecordType.GasTotalsRecord, DataRecordType.GasConsumptionRecord });
            }
            // Any of the three electric sets marks the descriptor as electricity. Which record
            // types and which ElectricValueType it then gets depends on which of the three sets
            // are non-None.
            if (electricValue != ElectricRecordValues.None || electricPowerValue != ElectricPowerRecordValues.None ||
                electricCurrentsValue != ElectricCurrentsRecordValues.None)
            {
                ResourceKinds |= ResourceKind.Electricity;
                SystemTypes |= SystemType.Electricity;

                if (electricValue != ElectricRecordValues.None)
                {
                    // Archive electric values live in consumption and totals records, the two
                    // record types that GetValueId maps to ElectricValue.
                    RecordTypes.UnionWith(new[] { DataRecordType.ElectricConsumptionRecord, DataRecordType.ElectricTotalsRecord });
                    // When no electric set is given, ElectricValueType is never assigned and keeps
                    // the default value of its enum.
                    ElectricValueType = ElectricValueType.ArchivePower;
                }
                if (electricPowerValue != ElectricPowerRecordValues.None)
                {
                    RecordTypes.UnionWith(new[] { DataRecordType.ElectricPowerRecord });
                    // Later assignments override earlier ones: a descriptor with both
                    // electricValue and electricPowerValue ends with PowerProfile, not
                    // ArchivePower.
                    ElectricValueType = ElectricValueType.PowerProfile;
                }
                if (electricCurrentsValue != ElectricCurrentsRecordValues.None)
                {
                    RecordTypes.UnionWith(new[] { DataRecordType.ElectricCurrentsRecord });
                    // Likewise, electricValue together with electricCurrentsValue ends with
                    // ElectricCurrents. The constructor's checks forbid combining power-profile
                    // and currents, so these two never compete.
                    ElectricValueType = ElectricValueType.ElectricCurrents;
                }
            }

            // Null and empty both count as missing, and the column name then becomes Name. For
            // example, T_in gets FieldName "T_in", while ElectricCurrent_P is given "P".
            FieldName = string.IsNullOrEmpty(fieldName) ? Name : fieldName;
            // The report name falls back to FieldName, not to Name. T_in has FieldName "T_in" but
            // reports as "T1", and ElectricCurrent_P, given no report name, reports as "P".
            ReportFieldName = string.IsNullOrEmpty(reportFieldName) ? FieldName : reportFieldName;
            IsEav = isEav;
            ElectricPhase = electricPhase;
            WaterPipe = waterPipe;
            // Computed from DataParameter alone, so user descriptors, whose parameter is None, are
            // never work-time parameters, even when their category is Time.
            IsWorkTime = IsWorkTimeParameter(DataParameter);

            // The category descriptor supplies the defaults for additivity and units. Explicit
            // isAdditive or validUnits arguments take precedence, which M_balance uses to become
            // non-additive with no units.
            var categoryDesc = DataParameterCategoryDescriptor.Get(category);
            CategoryDescriptor = categoryDesc;
            IsAdditive = isAdditive ?? CategoryDescriptor.IsAdditive;
            // Only a null argument falls back to the category units; an explicitly passed empty
            // array is kept as it is.
            ValidUnits = validUnits ?? categoryDesc.ValidUnits;
            // The first valid unit becomes the system unit. An empty array, as passed for
            // M_balance and CalorificValueControl, gives default(Unit) through FirstOrDefault.
            SystemUnit = ValidUnits.FirstOrDefault();
            // SystemUnitTitle stays null when the system unit is Unit.None.
            if (SystemUnit != Unit.None) SystemUnitTitle = SystemUnit.GetDescription();

            // An explicit systemTypes value replaces the system types derived from the
            // record-value sets, while ResourceKinds is only extended. For example, Q_in first
            // gets the six water-side types from its water values. defaultSystemType then leaves
            // Heat, HotWater, Steam and Control, and ResourceKinds keeps Water and gains the
            // resources of those four types.
            if (systemTypes != SystemType.None)
            {
                SystemTypes = systemTypes;

                // Each single flag yielded from the combined value, with None filtered out by the
                // predicate, is looked up in SystemTypeDescriptor and its resource is ORed in.
                // This is how a descriptor without record values, such as a user descriptor or
                // M_balance, still gets resource kinds.
                foreach (var st in systemTypes.DeconstructFlags(x => x != SystemType.None))
                {
                    var stDesc = SystemTypeDescriptor.Get(st);
                    ResourceKinds |= stDesc.Resource;
                }
            }
        }

        /// <summary>
        /// Возвращает строковое представление дескриптора параметра данных.
        /// </summary>
        /// <returns>Строковое представление дескриптора параметра данных.</returns>
        public override string ToString()
        {
            // Builds "Name / ShortTitle" and appends the column name in parentheses only when it
            // differs from Name. ElectricCurrent_P thus prints with "(P)" at the end.
            // ReportFieldName is not used, so T_in prints without a suffix even though it reports
            // as "T1".
            var sb = Name + " / " + ShortTitle;
            if (Name != FieldName) sb += " (" + FieldName + ")";
            return sb;
        }

        /// <summary>
        /// Список параметров.
        /// </summary>
        public static ReadOnlyCollection<DataParameterDescriptor> Params { get; private set; }

        /// <summary>
        /// Runs once, before the first use of the type. The order matters: list must be filled
        /// before Params copies its values, and Params must exist before Instance is built from it.
        /// Any ArgumentException from a descriptor constructor or a duplicate key surfaces as a
        /// TypeInitializationException, which leaves the class unusable.
        /// </summary>
        static DataParameterDescriptor()
        {
            // Used by the Q_ parameters to drop ColdWater and Sewage from the six types their
            // water values would give. It is also used by M_balance, which has no record values,
            // as its only source of system types and resource kinds.
            var defaultSystemType = SystemType.Heat | SystemType.HotWater | SystemType.Steam | SystemType.Control;

            // Each DataParameter may appear here at most once, because ToDictionary throws on a
            // duplicate key. Entries with no record values, such as M_balance, end with an empty
            // RecordTypes set, and GetValueId returns the None member of the matching set for
            // them. Entries without isEav keep it false.
            list = new[] {
                new DataParameterDescriptor(DataParameter.T_in, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_in, waterPipe: WaterPipe.Flow, reportFieldName: "T1"),
                new DataParameterDescriptor(DataParameter.T_out, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_out, waterPipe: WaterPipe.Return, reportFieldName: "T2"),
                new DataParameterDescriptor(DataParameter.T_delta, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_delta),
                new DataParameterDescriptor(DataParameter.T_cw, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_cw, reportFieldName: "Tcw"),
                new DataParameterDescriptor(DataParameter.T_indoor, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_indoor),
                new DataParameterDescriptor(DataParameter.T_outdoor, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_outdoor, gasValue: GasRecordValues.T_outdoor),
                new DataParameterDescriptor(DataParameter.T, DataParameterCategory.Temperature, gasValue: GasRecordValues.T, reportFieldName: "T_gas"),
                new DataParameterDescriptor(DataParameter.T_internal, DataParameterCategory.Temperature, electricCurrentsValue: ElectricCurrentsRecordValues.T_internal),
                new DataParameterDescriptor(DataParameter.T_control, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_control, isEav: true, systemTypes: SystemType.Control),
                new DataParameterDescriptor(DataParameter.T_base, DataParameterCategory.Temperature, waterValue: WaterRecordValues.T_base, isEav: true, systemTypes: SystemType.Control),

                new DataParameterDescriptor(DataParameter.P_in, DataParameterCategory.Pressure, waterValue: WaterRecordValues.P_in, waterPipe: WaterPipe.Flow, reportFieldName: "P1"),
                new DataParameterDescriptor(DataParameter.P_out, DataParameterCategory.Pressure, waterValue: WaterRecordValues.P_out, waterPipe: WaterPipe.Return, reportFieldName: "P2"),
                new DataParameterDescriptor(DataParameter.P_delta, DataParameterCategory.PressureDrop, waterValue: WaterRecordValues.P_delta, gasValue: GasRecordValues.P_delta),
                new DataParameterDescriptor(DataParameter.P, DataParameterCategory.Pressure, gasValue: GasRecordValues.P, reportFieldName: "P_gas"),
                new DataParameterDescriptor(DataParameter.P_cw, DataParameterCategory.Pressure, waterValue: WaterRecordValues.P_cw, isEav: true),
                new DataParameterDescriptor(DataParameter.AtmospherePressure, DataParameterCategory.Pressure, waterValue: WaterRecordValues.AtmospherePressure, gasValue: GasRecordValues.Pb, isEav: true, systemTypes: SystemType.Control | SystemType.Gas),

                new DataParameterDescriptor(DataParameter.M_in, DataParameterCategory.Mass, waterValue: WaterRecordValues.M_in, waterPipe: WaterPipe.Flow, reportFieldName: "M1"),
                new DataParameterDescriptor(DataParameter.M_out, DataParameterCategory.Mass, waterValue: WaterRecordValues.M_out, waterPipe: WaterPipe.Return, reportFieldName: "M2"),
                new DataParameterDescriptor(DataParameter.M_delta, DataParameterCategory.Mass, waterValue: WaterRecordValues.M_delta, reportFieldName: "M"),
                new DataParameterDescriptor(DataParameter.M_balance, DataParameterCategory.Mass, isEav: true, isAdditive: false, validUnits: Array.Empty<Unit>(), systemTypes: defaultSystemType),
                new DataParameterDescriptor(DataParameter.M, DataParameterCategory.Mass, gasValue: GasRecordValues.M, reportFieldName: "M_gas"),

                new DataParameterDescriptor(DataParameter.V_in, DataParameterCategory.Volume, waterValue: WaterRecordValues.V_in, waterPipe: WaterPipe.Flow, reportFieldName: "V1"),
                new DataParameterDescriptor(DataParameter.V_out, DataParameterCategory.Volume, waterValue: WaterRecordValues.V_out, waterPipe: WaterPipe.Return, reportFieldName: "V2"),
                new DataParameterDescriptor(DataParameter.V_delta, DataParameterCategory.Volume, waterValue: WaterRecordValues.V_delta, reportFieldName: "V"),
                new DataParameterDescriptor(DataParameter.V, DataParameterCategory.Volume, gasValue: GasRecordValues.V, reportFieldName: "V_gas"),
                new DataParameterDescriptor(DataParameter.V_std, DataParameterCategory.Volume, gasValue: GasRecordValues.V_std),
                new DataParameterDescriptor(DataParameter.V_NoCount, DataParameterCategory.Volume, gasValue: GasRecordValues.V_NoCount),

                new DataParameterDescriptor(DataParameter.Q_in, DataParameterCategory.Heat, waterValue: WaterRecordValues.Q_in, waterPipe: WaterPipe.Flow, reportFieldName: "Q1", systemTypes: defaultSystemType),
                new DataParameterDescriptor(DataParameter.Q_out, DataParameterCategory.Heat, waterValue: WaterRecordValues.Q_out, waterPipe: WaterPipe.Return, reportFieldName: "Q2", systemTypes: defaultSystemType),
                new DataParameterDescriptor(DataParameter.Q_delta, DataParameterCategory.Heat, waterValue: WaterRecordValues.Q_delta, reportFieldName: "Q", systemTypes: defaultSystemType),

                 new DataParameterDescriptor(DataParameter.Ap1, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.Ap1),
                 new DataParameterDescriptor(DataParameter.Ap2, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.Ap2),
                 new DataParameterDescriptor(DataParameter.Ap3, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.Ap3),
                 new DataParameterDescriptor(DataParameter.Ap4, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.Ap4),
                 new DataParameterDescriptor(DataParameter.An1, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.An1),
                 new DataParameterDescriptor(DataParameter.An2, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.An2),
                 new DataParameterDescriptor(DataParameter.An3, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.An3),
                 new DataParameterDescriptor(DataParameter.An4, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.An4),
                 new DataParameterDescriptor(DataParameter.Ap, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.Ap),
                 new DataParameterDescriptor(DataParameter.An, DataParameterCategory.ActiveElectricalEnergy, electricValue: ElectricRecordValues.An),
                 new DataParameterDescriptor(DataParameter.Rp1, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rp1),
                 new DataParameterDescriptor(DataParameter.Rp2, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rp2),
                 new DataParameterDescriptor(DataParameter.Rp3, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rp3),
                 new DataParameterDescriptor(DataParameter.Rp4, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rp4),
                 new DataParameterDescriptor(DataParameter.Rn1, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rn1),
                 new DataParameterDescriptor(DataParameter.Rn2, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rn2),
                 new DataParameterDescriptor(DataParameter.Rn3, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rn3),
                 new DataParameterDescriptor(DataParameter.Rn4, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rn4),
                 new DataParameterDescriptor(DataParameter.Rp, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rp),
                 new DataParameterDescriptor(DataParameter.Rn, DataParameterCategory.ReactiveElectricalEnergy, electricValue: ElectricRecordValues.Rn),

                 new DataParameterDescriptor(DataParameter.NormalOperationDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.WorkTime, gasValue: GasRecordValues.NormalOperationDuration, electricValue: ElectricRecordValues.NormalOperationDuration, reportFieldName: "WorkTime"),
                 new DataParameterDescriptor(DataParameter.StopDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.StopDuration, gasValue: GasRecordValues.StopDuration),
                 new DataParameterDescriptor(DataParameter.FlowUnderrunDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.FlowUnderrunDuration, gasValue: GasRecordValues.FlowUnderrunDuration),
                 new DataParameterDescriptor(DataParameter.FlowOverrunDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.FlowOverrunDuration, gasValue: GasRecordValues.FlowOverrunDuration),
                 new DataParameterDescriptor(DataParameter.TempDiffLowDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.TempDiffLowDuration),
                 new DataParameterDescriptor(DataParameter.NoPowerDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.NoPowerDuration, gasValue: GasRecordValues.NoPowerDuration),
                 new DataParameterDescriptor(DataParameter.IncidentDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.IncidentDuration),
                 new DataParameterDescriptor(DataParameter.SaturatedSteamDuration, DataParameterCategory.Time, waterValue: WaterRecordValues.SaturatedSteamDuration),
                 new DataParameterDescriptor(DataParameter.TempOverrunDuration, DataParameterCategory.Time, gasValue: GasRecordValues.TempOverrunDuration),
                 new DataParameterDescriptor(DataParameter.TempUnderrunDuration, DataParameterCategory.Time, gasValue: GasRecordValues.TempUnderrunDuration),
                 new DataParameterDescriptor(DataParameter.PressOverrunDuration, DataParameterCategory.Time, gasValue: GasRecordValues.PressOverrunDuration),
                 new DataParameterDescriptor(DataParameter.PressUnderrunDuration, DataParameterCategory.Time, gasValue: GasRecordValues.PressUnderrunDuration),
                 new DataParameterDescriptor(DataParameter.FlowUnderrunThresholdDuration, DataParameterCategory.Time, gasValue: GasRecordValues.FlowUnderrunThresholdDuration),
                 new DataParameterDescriptor(DataParameter.UnacceptablePhysicalStateDuration, DataParameterCategory.Time, gasValue: GasRecordValues.UnacceptablePhysicalStateDuration),

                 new DataParameterDescriptor(DataParameter.ElectricCurrent_P, DataParameterCategory.ActiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.P, fieldName: "P"),
                 new DataParameterDescriptor(DataParameter.Pp, DataParameterCategory.ActiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.Pp),
                 new DataParameterDescriptor(DataParameter.Pn, DataParameterCategory.ActiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.Pn),
                 new DataParameterDescriptor(DataParameter.PA, DataParameterCategory.ActiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.PA, electricPhase: ElectricPhase.A),
                 new DataParameterDescriptor(DataParameter.PB, DataParameterCategory.ActiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.PB, electricPhase: ElectricPhase.B),
                 new DataParameterDescriptor(DataParameter.PC, DataParameterCategory.ActiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.PC, electricPhase: ElectricPhase.C),
                 new DataParameterDescriptor(DataParameter.PowerProfile_Pp, DataParameterCategory.ActiveElectricPower, electricPowerValue: ElectricPowerRecordValues.Pp, fieldName: "Pp"),
                 new DataParameterDescriptor(DataParameter.PowerProfile_Pn, DataParameterCategory.ActiveElectricPower, electricPowerValue: ElectricPowerRecordValues.Pn, fieldName: "Pn"),

                 new DataParameterDescriptor(DataParameter.Q, DataParameterCategory.ReactiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.Q),
                 new DataParameterDescriptor(DataParameter.Qp, DataParameterCategory.ReactiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.Qp),
                 new DataParameterDescriptor(DataParameter.Qn, DataParameterCategory.ReactiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.Qn),
                 new DataParameterDescriptor(DataParameter.QA, DataParameterCategory.ReactiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.QA, electricPhase: ElectricPhase.A),
                 new DataParameterDescriptor(DataParameter.QB, DataParameterCategory.ReactiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.QB, electricPhase: ElectricPhase.B),
                 new DataParameterDescriptor(DataParameter.QC, DataParameterCategory.ReactiveElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.QC, electricPhase: ElectricPhase.C),
                 new DataParameterDescriptor(DataParameter.PowerProfile_Qp, DataParameterCategory.ReactiveElectricPower, electricPowerValue: ElectricPowerRecordValues.Qp, fieldName: "Qp"),
                 new DataParameterDescriptor(DataParameter.PowerProfile_Qn, DataParameterCategory.ReactiveElectricPower, electricPowerValue: ElectricPowerRecordValues.Qn, fieldName: "Qn"),

                 new DataParameterDescriptor(DataParameter.S, DataParameterCategory.ApparentElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.S),
                 new DataParameterDescriptor(DataParameter.SA, DataParameterCategory.ApparentElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.SA, electricPhase: ElectricPhase.A),
                 new DataParameterDescriptor(DataParameter.SB, DataParameterCategory.ApparentElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.SB, electricPhase: ElectricPhase.B),
                 new DataParameterDescriptor(DataParameter.SC, DataParameterCategory.ApparentElectricPower, electricCurrentsValue: ElectricCurrentsRecordValues.SC, electricPhase: ElectricPhase.C),

                 new DataParameterDescriptor(DataParameter.U, DataParameterCategory.Voltage, electricCurrentsValue: ElectricCurrentsRecordValues.U),
                 new DataParameterDescriptor(DataParameter.UA, DataParameterCategory.Voltage, electricCurrentsValue: ElectricCurrentsRecordValues.UA, electricPhase: ElectricPhase.A),
                 new DataParameterDescriptor(DataParameter.UB, DataParameterCategory.Voltage, electricCurrentsValue: ElectricCurrentsRecordValues.UB, electricPhase: ElectricPhase.B),
                 new DataParameterDescriptor(DataParameter.UC, DataParameterCategory.Voltage, electricCurrentsValue: ElectricCurrentsRecordValues.UC, electricPhase: ElectricPhase.C),

                 new DataParameterDescriptor(DataParameter.I, DataParameterCategory.ElectricCurrent, electricCurrentsValue: ElectricCurrentsRecordValues.I),
                 new DataParameterDescriptor(DataParameter.IA, DataParameterCategory.ElectricCurrent, electricCurrentsValue: ElectricCurrentsRecordValues.IA, electricPhase: ElectricPhase.A),
                 new DataParameterDescriptor(DataParameter.IB, DataParameterCategory.ElectricCurrent, electricCurrentsValue: ElectricCurrentsRecordValues.IB, electricPhase: ElectricPhase.B),
                 new DataParameterDescriptor(DataParameter.IC, DataParameterCategory.ElectricCurrent, electricCurrentsValue: ElectricCurrentsRecordValues.IC, electricPhase: ElectricPhase.C),

                 new DataParameterDescriptor(DataParameter.PhiUAB, DataParameterCategory.PhaseAngle, electricCurrentsValue: ElectricCurrentsRecordValues.PhiUAB),
                 new DataParameterDescriptor(DataParameter.PhiUAC, DataParameterCategory.PhaseAngle, electricCurrentsValue: ElectricCurrentsRecordValues.PhiUAC),
                 new DataParameterDescriptor(DataParameter.PhiUBC, DataParameterCategory.PhaseAngle, electricCurrentsValue: ElectricCurrentsRecordValues.PhiUBC),
                 new DataParameterDescriptor(DataParameter.PhiUIA, DataParameterCategory.PhaseAngle, electricCurrentsValue: ElectricCurrentsRecordValues.PhiUIA, electricPhase: ElectricPhase.A),
                 new DataParameterDescriptor(DataParameter.PhiUIB, DataParameterCategory.PhaseAngle, electricCurrentsValue: ElectricCurrentsRecordValues.PhiUIB, electricPhase: ElectricPhase.B),
                 new DataParameterDescriptor(DataParameter.PhiUIC, DataParameterCategory.PhaseAngle, electricCurrentsValue: ElectricCurrentsRecordValues.PhiUIC, electricPhase: ElectricPhase.C),

                 new DataParameterDescriptor(DataParameter.CosPhi, DataParameterCategory.PowerFactor, electricCurrentsValue: ElectricCurrentsRecordValues.CosPhi),
                 new DataParameterDescriptor(DataParameter.CosPhiA, DataParameterCategory.PowerFactor, electricCurrentsValue: ElectricCurrentsRecordValues.CosPhiA, electricPhase: ElectricPhase.A),
                 new DataParameterDescriptor(DataParameter.CosPhiB, DataParameterCategory.PowerFactor, electricCurrentsValue: ElectricCurrentsRecordValues.CosPhiB, electricPhase: ElectricPhase.B),
                 new DataParameterDescriptor(DataParameter.CosPhiC, DataParameterCategory.PowerFactor, electricCurrentsValue: ElectricCurrentsRecordValues.CosPhiC, electricPhase: ElectricPhase.C),
                 new DataParameterDescriptor(DataParameter.Frequency, DataParameterCategory.Frequency, electricCurrentsValue: ElectricCurrentsRecordValues.Frequency),

                 // Устройства
                 new DataParameterDescriptor(DataParameter.H, DataParameterCategory.WaterLevel, waterValue: WaterRecordValues.H, isEav: true),
                 new DataParameterDescriptor(DataParameter.ValvePercent, DataParameterCategory.ValvePercent, waterValue: WaterRecordValues.ValvePercent, isEav: true, systemTypes: SystemType.Control),

                 // Хроматографы
                 new DataParameterDescriptor(DataParameter.CorrectionCoeff, DataParameterCategory.Coefficient, gasValue: GasRecordValues.CorrectionCoeff, isEav: true),
                 new DataParameterDescriptor(DataParameter.CalorificValue, DataParameterCategory.CalorificValue, gasValue: GasRecordValues.CalorificValue, systemTypes: SystemType.Gas, isEav: true),
                 new DataParameterDescriptor(DataParameter.CalorificValueControl, DataParameterCategory.CalorificValue, waterValue: WaterRecordValues.CalorificValue, isEav: true, validUnits: Array.Empty<Unit>(), systemTypes: SystemType.Control),
                 new DataParameterDescriptor(DataParameter.CarbonDioxideContent, DataParameterCategory.CarbonDioxideContent, waterValue: WaterRecordValues.CarbonDioxideContent, gasValue: GasRecordValues.CO2, systemTypes: SystemType.Control | SystemType.Gas, isEav: true),
                 new DataParameterDescriptor(DataParameter.NitrogenContent, DataParameterCategory.NitrogenContent, gasValue: GasRecordValues.N2, systemTypes: SystemType.Gas, isEav: true),
                 new DataParameterDescriptor(DataParameter.DensityStd, DataParameterCategory.Density, gasValue: GasRecordValues.DensityStd, systemTypes: SystemType.Gas, isEav: true)

            }.ToDictionary(x => x.DataParameter);

            // Params is a read-only wrapper over a new list copied from the dictionary values, so
            // adding or removing through it is not possible. Descriptors created later by FromUser
            // do not appear in it.
            Params = new ReadOnlyCollection<DataParameterDescriptor>(list.Values.ToList());

            // Экземпляр с жесткой привязкой к статическому экземпляру класса.
            Instance = new DataParameterDescriptorsStore(Params);
        }

        /// <summary>
        /// Создает экземпляр дескриптора параметра данных из дескриптора, полученного от пользователя.
        /// </summary>
        /// <param name="id">Идентификатор параметра данных.</param>
        /// <param name="name">Системное имя параметра данных.</param>
        /// <param name="title">Название параметра данных.</param>
        /// <param name="shortTitle">Краткое название параметра данных.</param>
        /// <param name="systemTypes">Типы систем учёта, к которым может относится параметр.</param>
        /// <param name="category">Категория параметра данных.</param>
        /// <returns>Созданный экземпляр дескриптора параметра данных.</returns>
        public static DataParameterDescriptor FromUser(int id, string name, string title, string shortTitle, SystemType systemTypes,
            DataParameterCategory category)
        {
            // User descriptors have no parameter and no record values, so RecordTypes stays empty,
            // ElectricValueType keeps its default, and resource kinds come only from systemTypes.
            // They are always EAV, and their report column is the name with a "__u_" prefix: name
            // "Flow2" gives ReportFieldName "__u_Flow2" and FieldName "Flow2". An id below
            // UserDescriptorStartId makes the constructor throw ArgumentException, and the result
            // is registered in neither list nor Params.
            return new DataParameterDescriptor(DataParameter.None, category,
                WaterRecordValues.None, GasRecordValues.None,
                reportFieldName: "__u_" + name, isEav: true,
                id: id, name: name, title: title, shortTitle: shortTitle, systemTypes: systemTypes);
        }

        /// <summary>
        /// Получает дескриптор параметра данных для указанного параметра данных.
        /// </summary>
        /// <param name="param">Идентификатор параметра данных.</param>
        /// <returns>Дескриптор параметра данных для указанного параметра данных.</returns>
        public static DataParameterDescriptor Get(DataParameter param)
        {
            // This is an indexer lookup: a parameter without a system descriptor, including
            // DataParameter.None, throws KeyNotFoundException rather than returning null.
            return list[param];
        }

        /// <summary>
        /// Получает флаг значения параметра в наборе типовых параметров записи указанного типа.
        /// </summary>
        /// <param name="recordType">Тип записи данных.</param>
        /// <returns>Флаг значения параметра в записи указанного типа; 0, если запись такого типа параметр не содержит.</returns>
        public long GetValueId(DataRecordType recordType)
        {
            // Picks the value set by the resource of the record type, and the cases per resource
            // match the record types the constructor adds to RecordTypes. For T_outdoor,
            // GasCurrentsRecord returns the GasRecordValues.T_outdoor flag and WaterTotalsRecord
            // returns the WaterRecordValues.T_outdoor flag. For a resource the descriptor lacks,
            // the None member of that set is returned.
            switch (recordType)
            {
                case DataRecordType.WaterConsumptionRecord:
                case DataRecordType.WaterTotalsRecord:
                case DataRecordType.WaterCurrentsRecord:
                    return (long)WaterValue;
                case DataRecordType.GasConsumptionRecord:
                case DataRecordType.GasTotalsRecord:
                case DataRecordType.GasCurrentsRecord:
                    return (long)GasValue;
                case DataRecordType.ElectricConsumptionRecord:
                case DataRecordType.ElectricTotalsRecord:
                    return (long)ElectricValue;
                // Currents records and power-profile records each read their own value set, while
                // electric consumption and totals records share ElectricValue.
                case DataRecordType.ElectricCurrentsRecord:
                    return (long)ElectricCurrentsValue;
                case DataRecordType.ElectricPowerRecord:
                    return (long)ElectricPowerValue;
                // Record types outside these cases always return 0, whatever the descriptor holds.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Получает дескриптор параметра данных для указанного идентификатора параметра данных.
        /// </summary>
        /// <param name="paramId">Идентификатор параметра данных.</param>
        /// <returns>Дескриптор параметра данных для указанного идентификатора параметра данных.</returns>
        public static DataParameterDescriptor Get(int paramId)
        {
            // The cast does no range check, so any int is accepted and only the dictionary lookup
            // decides the outcome. A user-range id resolves only if it equals the value of a
            // system parameter; otherwise the lookup throws KeyNotFoundException.
            return Get((DataParameter)paramId);
        }

        /// <summary>
        /// Проверяет, что параметр сохраняется в БД для указанного ресурса.
        /// </summary>
        /// <param name="resourceKind">Тип ресурса.</param>
        /// <returns>True, если параметр сохраняется в БД для указанного ресурса, false - в противном случае.</returns>
        public bool IsStored(ResourceKind resourceKind)
        {
            // Only two parameters are excluded. T_delta is never stored, and P_delta is stored
            // only when resourceKind equals exactly ResourceKind.Gas. Because the test is
            // equality, a combined value such as Gas with Water also returns false for P_delta.
            if (this.DataParameter == DataParameter.T_delta || (this.DataParameter == DataParameter.P_delta && resourceKind != ResourceKind.Gas))
                return false;
            return true;
        }

        /// <summary>
        /// Проверяет, что данный параметр является временным.
        /// </summary>
        /// <param name="parameter">Параметр данных.</param>
        /// <returns>True, если данный параметр является временным, false - в противном случае.</returns>
        private static bool IsWorkTimeParameter(DataParameter parameter)
        {
            // The fourteen duration parameters listed here are the same fourteen that the static
            // table puts in the Time category. A Time-category duration added to the table but not
            // to this list gets IsWorkTime false.
            if (parameter == DataParameter.NormalOperationDuration ||
                parameter == DataParameter.FlowUnderrunDuration ||
                parameter == DataParameter.FlowOverrunDuration ||
                parameter == DataParameter.IncidentDuration ||
                parameter == DataParameter.NoPowerDuration ||
                parameter == DataParameter.SaturatedSteamDuration ||
                parameter == DataParameter.StopDuration ||
                parameter == DataParameter.TempDiffLowDuration ||
                parameter == DataParameter.TempOverrunDuration ||
                parameter == DataParameter.TempUnderrunDuration ||
                parameter == DataParameter.PressOverrunDuration ||
                parameter == DataParameter.PressUnderrunDuration ||
                parameter == DataParameter.FlowUnderrunThresholdDuration ||
                parameter == DataParameter.UnacceptablePhysicalStateDuration)
                return true;
            return false;
        }

        #region Параметры для системы учета
        /// <summary>
        /// Получает набор параметров для системы учета.
        /// </summary>
        /// <param name="systemType">Тип системы учета.</param>
        /// <param name="isTwoChannels">Признак, что система имеет два канала (труба в и труба из - а в газе с).</param>
        /// <returns>Набор параметров.</returns>
        public static DataParameter[] GetDefaultDataParametersBySystemType(SystemType systemType, bool isTwoChannels)
        {
            // Matches exact enum values only, so a combined value such as Heat | HotWater, or
            // SystemType.None, falls to the default branch and throws. Each call returns a new
            // array that the caller may change freely. Every parameter returned has a descriptor
            // in the static table, so Get succeeds for each of them.
            switch (systemType)
            {
                case SystemType.Heat:
                case SystemType.HotWater:
                case SystemType.Control:
                    // Only the Heat, HotWater and Control cases use isTwoChannels. Two channels
                    // add the return pipe, the differences and the indoor temperature, giving 13
                    // parameters; one channel gives 6. The two-channel set includes T_delta, which
                    // IsStored reports as never stored.
                    if (isTwoChannels)
                        return new DataParameter[] {
                            DataParameter.T_in, DataParameter.T_out, DataParameter.T_delta, DataParameter.T_cw,
                            DataParameter.T_outdoor, DataParameter.T_indoor,
                            DataParameter.M_in, DataParameter.M_out, DataParameter.M_delta,
                            DataParameter.Q_in, DataParameter.Q_out, DataParameter.Q_delta,
                            DataParameter.NormalOperationDuration};
                    else
                        return new DataParameter[] {
                            DataParameter.T_in, DataParameter.T_cw,
                            DataParameter.T_outdoor,  
                            DataParameter.M_in, DataParameter.Q_in,
                            DataParameter.NormalOperationDuration};
                // ColdWater and Sewage ignore isTwoChannels and carry volume V_in instead of heat.
                case SystemType.ColdWater:
                case SystemType.Sewage:
                    return new DataParameter[] { DataParameter.T_in, DataParameter.M_in, DataParameter.V_in, DataParameter.NormalOperationDuration };
                case SystemType.Electricity:
                    // Electricity mixes archive values (Ap, Ap1, Ap2), currents values and
                    // power-profile values, 19 in all. Its parameters therefore span the archive,
                    // ElectricCurrentsRecord and ElectricPowerRecord record types.
                    return new DataParameter[] { 
                        DataParameter.Ap, DataParameter.Ap1, DataParameter.Ap2, DataParameter.S, DataParameter.ElectricCurrent_P,
                        DataParameter.Pp, DataParameter.Pn, DataParameter.Q,
                        DataParameter.U, DataParameter.UA, DataParameter.UB, DataParameter.UC,
                        DataParameter.I, DataParameter.IA, DataParameter.IB, DataParameter.IC,
                        DataParameter.PowerProfile_Pp, DataParameter.PowerProfile_Pn, DataParameter.Frequency
                    };
                case SystemType.Gas:
                    // Gas ignores isTwoChannels and includes P_delta, which IsStored reports as
                    // stored when the resource is Gas.
                    return new DataParameter[] { 
                        DataParameter.T, DataParameter.T_outdoor,
                        DataParameter.P, DataParameter.P_delta,
                        DataParameter.V, DataParameter.V_std, DataParameter.M, 
                        DataParameter.NormalOperationDuration };
                case SystemType.Steam:
                    // Steam uses the one-channel heat set with P_in added and also ignores
                    // isTwoChannels.
                    return new DataParameter[] { 
                        DataParameter.T_in, DataParameter.T_cw,
                        DataParameter.T_outdoor,
                        DataParameter.M_in, DataParameter.Q_in, DataParameter.P_in,
                        DataParameter.NormalOperationDuration };
                default:
                    throw new ArgumentException("Тип системы задан неверно.");
            }
        }
        #endregion
    }
}
