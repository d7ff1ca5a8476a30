/*
 * Models one metering point as an editable record whose setters validate input, refuse changes
 * after deletion and flag the record as modified. Title, system type, channel count, admission
 * date, diagnostic types and customer id live in the wrapped server model, while most other
 * settings live in private fields. A new point gets its defaults through the title/system-type
 * constructor. A loaded point is copied from a model and marked unmodified. The AvailableInfo
 * flags record which related parts (equipment, attributes, consumption, auto-poll, reports,
 * customer) are loaded, and they decide what CopyFrom copies and what CreateSaveParams sends.
 * SaveCore sends the main create or edit request first, then separate requests for sensors,
 * contract/limit consumption and auto-poll.
 */
using Rallatro.Administration;
using Rallatro.Analysis;
using Rallatro.Core.MeasurePoints;
using Rallatro.Core.ServicingStatus;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Core;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Poll;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ContractAnalysisDataRecord = Rallatro.Analysis.ContractAnalysisDataRecord;
using Incident = Rallatro.Diag.Incident;
using PollTask = Rallatro.Models.PollTask;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет точку учета ресурса.
    /// </summary>
    public abstract class MeasurePoint : EditableRecord, IIncidentContainer, IMeasurePoint
    {
        /// <summary>
        /// Определяет максимальную длину наименования точки учета.
        /// </summary>
        public const int MaxTitleLength = 150;

        /// <summary>
        /// Определяет максимальную длину примечания точки учета.
        /// </summary>
        public const int MaxCommentLength = 1000;

        /// <summary>
        /// Определяет максимальную длину серийного номера счетчика в точке учета.
        /// </summary>
        public const int MaxMeterSerialNumberLength = 20;

        /// <summary>
        /// Sets State directly, without the deleted check or the modification marking that the
        /// public setters perform.
        /// </summary>
        [Obsolete]
        public void __SetStateInternal(MeasurePointState state)
        {
            State = state;
        }

        /// <summary>
        /// Backing interop model that several properties read and write directly. On save,
        /// CreateSaveParams builds a separate request model from the current property values rather
        /// than sending this instance.
        /// </summary>
        internal readonly Models.MeasurePoint Model;

        /// <summary>
        /// Тип точки учета.
        /// </summary>
        public abstract MeasurePointType Type { get; }

        /// <summary>
        /// Идентификатор юнита, к которому относится точка учета.
        /// </summary>
        public int NodeId { get; protected set; }

        /// <summary>
        /// Наименование точки учета.
        /// </summary>
        public string Title
        {
            // Read and written straight through the model, so CreateSaveParams and CopyFrom see
            // the same value.
            get => Model.Title;
            set
            {
                // Setters refuse edits on a deleted point before any validation, so nothing
                // changes after deletion.
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                // Empty titles are rejected separately from null; a 151-character title fails the
                // next length check, while 150 characters pass.
                if (value.Length == 0)
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
                if (value.Length > MaxTitleLength)
                    throw new ArgumentException("Длина наименования не может превышать {0} символов.".FormatWith(MaxTitleLength), nameof(value));
                Model.Title = value;
                SetModified(nameof(Title));
            }
        }

        /// <summary>
        /// Read-only passthrough; nothing in this class ever assigns it.
        /// </summary>
        public string ParentTitle => Model.ParentTitle;
            
        /// <summary>
        /// Changing the system type of a new point also resets its default data parameters, and can
        /// replace its sensors.
        /// </summary>
        public SystemType SystemType
        {
            get => Model.SystemType;
            set
            {
                EnsureNotDeleted();
                // Rejects both the zero value and any number outside the declared SystemType
                // members.
                if (value == default || !Enum.IsDefined(typeof(SystemType), value))
                    throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(SystemType));
                // The old value is captured before overwriting so the sensor rebuild below can
                // compare the two.
                var prevSystemType = Model.SystemType;
                Model.SystemType = value;
                SetModified(nameof(SystemType));

                // Only unsaved points get their parameter selection reset; an existing point keeps
                // its stored DataParameters when its system type changes.
                if (IsNewRecord)
                {
                    DataParameters = GetDefaultDataParameters(Model.SystemType, Model.IsTwoChannels);
                    // Sensors are rebuilt only when electricity is on one side of the switch, e.g.
                    // HotWater to Electricity rebuilds, HotWater to ColdWater keeps them. When the
                    // value is unchanged, as in the constructor, nothing is rebuilt.
                    if (prevSystemType != value)
                        if (prevSystemType == SystemType.Electricity || value == SystemType.Electricity)
                            Sensors = new MeasurePointSensorsInformation(this);
                }
            }
        }

        /// <summary>
        /// Получает или задает типы диагностических данные, разрешённые к опросу для точки учета.
        /// </summary>
        public DeviceDataType? DiagDataTypes
        {
            // The model keeps the flags as an array of single values; a null array means no
            // restriction is set and is returned as null rather than zero.
            get
            {
                if (Model.DiagDataTypes == null)
                    return null;
                return Model.DiagDataTypes.ConstructFlags();
            }
            set
            {
                EnsureNotDeleted();
                // Splits the combined flag value into its non-zero single flags for storage; null
                // clears the setting.
                Model.DiagDataTypes = value.HasValue ? value.Value.DeconstructFlags(x => x != 0).ToArray() : null;
                SetModified();
            }
        }

        /// <summary>
        /// ResourceKind
        /// </summary>
        public ResourceKind ResourceKind => SystemTypeToResourceKind(SystemType);

        /// <summary>
        /// Номер точки учета для сортировки.
        /// </summary>
        public int Number
        {
            // Kept in a field, loaded from and saved as the model's ServiceNumber; for a new point
            // the server may supply it after creation via ProcessSaveResponseData.
            get => number;
            set
            {
                EnsureNotDeleted();
                number = value;
                SetModified();
            }
        }

        private int number;

        /// <summary>
        /// Является ли данная точка передающей ГВС по двухтрубной схеме.
        /// </summary>
        public bool IsDoublePipeHotWaterSystem => SystemType == SystemType.HotWater && IsTwoChannels;

        /// <summary>
        /// Возвращает или задает используемые параметры данных.
        /// </summary>
        public DataParameter[] DataParameters
        {
            // Returns the stored array itself; the constructor and the IsTwoChannels setter
            // replace it without going through this setter.
            get => dataParameters;
            set
            {
                EnsureNotDeleted();
                // Null is rejected, so the array is never null after construction.
                dataParameters = value ?? throw new ArgumentNullException(nameof(value));
                SetModified(nameof(DataParameters));
            }
        }

        private DataParameter[] dataParameters;

        public string Comment
        {
            // New points start with an empty string; null is rejected by the setter.
            get => comment;
            set
            {
                EnsureNotDeleted();
                comment = value ?? throw new ArgumentNullException(nameof(value));
                SetModified();
            }
        }

        private string comment = "";

        public bool ShowCalculatedData
        {
            // Defaults to true for new points; loaded points take the model value.
            get => showCalculatedData;
            set
            {
                EnsureNotDeleted();
                showCalculatedData = value;
                SetModified();
            }
        }

        private bool showCalculatedData = true;

        public bool ShowBadValues
        {
            // Defaults to true for new points; loaded points take the model value.
            get => showBadValues;
            set
            {
                EnsureNotDeleted();
                showBadValues = value;
                SetModified();
            }
        }

        private bool showBadValues = true;

        public Equipment Counter
        {
            // Setting the counter also marks equipment information as available. This decides
            // whether the counter's id or the loaded counterId is saved.
            get => counter;
            set
            {
                EnsureNotDeleted();
                SetCounterInternal(value);
                SetModified(nameof(Counter));
            }
        }

        private Equipment counter;

        /// <summary>
        /// Counter id from the loaded model. CreateSaveParams sends it unchanged when equipment
        /// information was never loaded, so saving does not drop the stored counter link.
        /// </summary>
        private int? counterId;

        /// <summary>
        /// Taken from the loaded model and from refreshes; a new point keeps the enum's default.
        /// </summary>
        public MeasurePointState State { get; internal set; }

        /// <summary>
        /// Built from the model's contract values on load, and recreated on every refresh.
        /// </summary>
        public MeasurePointContract Contract { get; private set; }

        public ReportingHourMode ReportingHourMode
        {
            get => reportingHourMode;
            set
            {
                EnsureNotDeleted();
                // Only Default and StartOfDay are accepted; any other member throws.
                if (value != ReportingHourMode.Default && value != ReportingHourMode.StartOfDay)
                    throw new ArgumentException("Значение указано неверно.");
                reportingHourMode = value;
                SetModified();
            }
        }

        private ReportingHourMode reportingHourMode;

        public byte ReportingHour
        {
            get => reportingHour;
            set
            {
                EnsureNotDeleted();
                // Being a byte, the accepted range is 0 through 23.
                if (value > 23)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Расчетный час не может иметь значение больше 23.");
                reportingHour = value;
                SetModified();
            }
        }

        private byte reportingHour;

        public byte ReportingDay
        {
            get => reportingDay;
            set
            {
                EnsureNotDeleted();
                // Accepts 0 through 28; new points start at 1.
                if (value > 28)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Расчетные сутки не могут иметь значение больше 28.");
                reportingDay = value;
                SetModified();
            }
        }

        private byte reportingDay = 1;

        public float CurrentRatio
        {
            get => currentRatio;
            set
            {
                EnsureNotDeleted();
                // Accepted range is 1 to 40000 inclusive; new points start at 1.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Коэффициент трансформации по току не может иметь значение меньше 1.");
                if (value > 40000)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Коэффициент трансформации по току не может иметь значение больше 40000.");
                currentRatio = value;
                SetModified();
            }
        }

        private float currentRatio = 1;

        public float VoltageRatio
        {
            get => voltageRatio;
            set
            {
                EnsureNotDeleted();
                // Accepted range is 1 to 11500 inclusive; new points start at 1.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Коэффициент трансформации по напряжению не может иметь значение меньше 1.");
                if (value > 11500)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Коэффициент трансформации по напряжению не может иметь значение больше 11500.");
                voltageRatio = value;
                SetModified();
            }
        }

        private float voltageRatio = 1;

        public bool IsReversibleFlow
        {
            get => isReversibleFlow;
            set
            {
                // No system-type check happens here; CheckSaveIsAllowed rejects true at save time
                // unless the system is cold water, hot water or heat.
                EnsureNotDeleted();
                isReversibleFlow = value;
                SetModified();
            }
        }

        private bool isReversibleFlow;

        /// <summary>
        /// Starts empty; CreateSaveParams sends the expressions only when the collection reports
        /// changes.
        /// </summary>
        public ExpressionCollection Expressions { get; internal set; } = new ExpressionCollection(Enumerable.Empty<ParameterExpression>());

        /// <summary>
        /// Копируемые параметры данных.
        /// </summary>
        public DataCopySettings CopySettings { get; private set; } = new DataCopySettings();

        /// <summary>
        /// Can be set only before the point is first saved; afterwards any assignment throws, even
        /// with the same value.
        /// </summary>
        public bool IsVirtual
        {
            get => isVirtual;
            set
            {
                if (!IsNewRecord)
                    throw new InvalidOperationException("Признак расчётной точки можно выставить только при создании.");

                isVirtual = value;
                SetModified(nameof(IsVirtual));
            }
        }

        private bool isVirtual;

        public DateTime? AdmissionDate
        {
            // Stored in the model and copied on refresh.
            get => Model.AdmissionDate;
            set
            {
                EnsureNotDeleted();
                Model.AdmissionDate = value;
                SetModified();
            }
        }

        /// <summary>
        /// Единицы измерения.
        /// </summary>
        public MeasurePointUnitOfMeasurementCollection UnitsOfMeasurements
        {
            // May be null, meaning no unit collection is sent on save; new points start with null
            // until InitializeUnitsOfMeasurement is called.
            get => _unitsOfMeasurements;
            set
            {
                EnsureNotDeleted();
                _unitsOfMeasurements = value;
                SetModified(nameof(UnitsOfMeasurements));
            }
        }

        private MeasurePointUnitOfMeasurementCollection _unitsOfMeasurements;

        /// <summary>
        /// Пользовательские атрибуты точек учета.
        /// </summary>
        public MeasurePointAttributeCollection Attributes
        {
            get => attributes;
            internal set
            {
                // Internal loading path: rejects null and flags attributes as available without
                // marking the point modified.
                attributes = value ?? throw new ArgumentNullException(nameof(value));
                AvailableInfo |= MeasurePointInfoFlags.Attributes;
            }
        }

        private MeasurePointAttributeCollection attributes;

        /// <summary>
        /// Получает или возвращает значение, указывающее, есть ли у контроллера второй канал (обратный).
        /// </summary>
        public bool IsTwoChannels
        {
            // Read and written through the model; new heat points start with two channels.
            get => Model.IsTwoChannels;
            set
            {
                EnsureNotDeleted();
                // Only enabling the return channel is checked against the system descriptor;
                // turning it off is always allowed.
                if (value && !SystemTypeDescriptor.Get(SystemType).CanHaveReturnChannel)
                    throw new InvalidOperationException("Значение не может быть задано для точек учета с системой {0}.".FormatWith(SystemType.GetDescription()));
                Model.IsTwoChannels = value;
                SetModified(nameof(IsTwoChannels));

                // For unsaved points the default parameter set is rebuilt for the new channel
                // count, writing the field directly so only the one SetModified above runs.
                if (IsNewRecord)
                    dataParameters = GetDefaultDataParameters(SystemType, value);
            }
        }

        /// <summary>
        /// Получает полное наименование точки учета.
        /// </summary>
        public virtual string FullTitle => fullTitle;

        /// <summary>
        /// Filled only from a loaded model, so it stays null for a point created locally.
        /// </summary>
        private string fullTitle;

        /// <summary>
        /// Получает адрес прибора.
        /// </summary>
        public virtual string Address => address;

        /// <summary>
        /// Filled only from a loaded model, so it stays null for a point created locally.
        /// </summary>
        private string address;

        public Equipment Device
        {
            get => device;
            set
            {
                EnsureNotDeleted();
                // The device change flag is raised only for a different reference.
                // CreateSaveParams uses it to decide whether to resend the device link.
                if (value != device)
                    isDeviceModified = true;
                SetDeviceInternal(value);
                SetModified();
            }
        }

        private Equipment device;
        private bool isDeviceModified;

        /// <summary>
        /// Prefers the loaded device's id, and falls back to the model's id when equipment was not
        /// loaded.
        /// </summary>
        public int? DeviceId
        {
            get
            {
                if (device != null)
                    return device.Id;
                return Model.DeviceId;
            }
        }

        IEquipment IMeasurePoint.Device => Device;

        public MeasurePointDeviceBinding DeviceBinding { get; private set; }

        /// <summary>
        /// Loading path for the device: marks equipment info available even for null. It creates a
        /// binding when none exists, and fills it only from the non-empty parts of bindingInfo.
        /// </summary>
        internal void SetDeviceInternal(Equipment equipment, EquipmentBindingInfo bindingInfo = null)
        {
            device = equipment;
            AvailableInfo |= MeasurePointInfoFlags.Equipment;

            if (equipment != null)
            {
                // An existing binding object is kept as is when another device is assigned; only a
                // null device discards it.
                if (DeviceBinding == null)
                    DeviceBinding = new MeasurePointDeviceBinding();

                if (bindingInfo != null)
                {
                    if (bindingInfo.Channels != null && bindingInfo.Channels.Length > 0)
                        SetChannelBinding(bindingInfo.Channels);
                    if (bindingInfo.Cells != null && bindingInfo.Cells.Length > 0)
                        SetCellBinding(bindingInfo.Cells);
                    if (bindingInfo.Addresses != null && bindingInfo.Addresses.Length > 0)
                        SetAddressBinding(bindingInfo.Addresses);
                    // Bindings read from the server are marked unmodified so they do not count as
                    // user edits that would force a device resend.
                    DeviceBinding.SetUnmodified();
                }
            }
            else
            {
                // Without a device there is nothing to bind, so IsModified and CreateSaveParams
                // see no binding.
                DeviceBinding = null;
            }
        }

        private void SetChannelBinding(DeviceChannelObject[] channelBindings)
        {
            // Only entries addressed to this point's Id are used; the query is lazy and is
            // re-evaluated by each Any and First below.
            var bindings = channelBindings.Where(x => x.MeasurePointId == Id);
            if (!bindings.Any())
                return;
            // The heat system number comes from the first matching entry. For each pipe, the first
            // entry with that pipe supplies its channel: entries {Flow ch 1, Return ch 2} give
            // flow 1 and return 2, and a missing pipe leaves its previous value.
            DeviceBinding.Channels.HeatSystemNumber = bindings.First().HeatLeadIn;
            if (bindings.Any(x => x.Pipe == WaterPipe.Flow))
                DeviceBinding.Channels.FlowChannelNumber = bindings.First(x => x.Pipe == WaterPipe.Flow).ChannelNumber;

            if (bindings.Any(x => x.Pipe == WaterPipe.Return))
                DeviceBinding.Channels.ReturnChannelNumber = bindings.First(x => x.Pipe == WaterPipe.Return).ChannelNumber;
        }

        private void SetCellBinding(DeviceCellObject[] cellBindings)
        {
            // Needs Device already assigned with a driver, which SetDeviceInternal guarantees by
            // setting the device first; cells are indexed by id for lookup.
            var cells = Device.Model.DataInterface.Driver.Cells.ToDictionary(k => k.Id);
            // Entries without a cell id are skipped. An id absent from the driver's cells makes
            // the dictionary lookup throw.
            foreach (DeviceCellObject binding in
                cellBindings.Where(x => x.MeasurePointId == Id && x.CellId != null))
            {
                // Each binding is keyed by its parameter and the driver cell's data type; a
                // missing unit id becomes the enum's zero value.
                DeviceBinding.Cells.Add(Tuple.Create(binding.Parameter, cells[(int)binding.CellId].DataType),
                    new MeasurePointCellBinding(cells[(int)binding.CellId])
                    {
                        PulseRatio = binding.PulseRatio,
                        Unit = (Unit)(binding.UnitId ?? default)
                    });
            }
        }

        private void SetAddressBinding(DeviceAddressObject[] addresses)
        {
            // Address bindings are keyed by parameter and device data type, and only entries for
            // this point's Id are taken.
            foreach (var item in addresses.Where(x => x.MeasurePointId == Id))
            {
                DeviceBinding.Addresses.Add(Tuple.Create(item.Parameter, item.DeviceDataType),
                    new MeasurePointAddressBinding(item.Address)
                    {
                        Multiplier = item.Multiplier,
                        Unit = item.Unit,
                        ArchiveDepth = item.ArchiveDepth,
                        CellDataType = item.DataType
                    });
            }
        }

        public ContractConsumptionCollection ContractConsumption
        {
            // Null is rejected; both this and ConsumptionLimit raise the same ContractConsumption
            // availability flag.
            get => contractConsumption;
            internal set
            {
                contractConsumption = value ?? throw new ArgumentNullException(nameof(value));
                AvailableInfo |= MeasurePointInfoFlags.ContractConsumption;
            }
        }

        private ContractConsumptionCollection contractConsumption;

        public ContractConsumptionCollection ConsumptionLimit
        {
            get => consumptionLimit;
            internal set
            {
                // Limits are kept in a collection of the same type as contract consumption and are
                // saved through the same request.
                consumptionLimit = value ?? throw new ArgumentNullException(nameof(value));
                AvailableInfo |= MeasurePointInfoFlags.ContractConsumption;
            }
        }

        private ContractConsumptionCollection consumptionLimit;

        /// <summary>
        /// Bit set of the related parts that have been loaded or set. CopyFrom copies and
        /// CreateSaveParams sends only the parts whose flag is present.
        /// </summary>
        public MeasurePointInfoFlags AvailableInfo { get; private set; }
        /// <summary>
        /// Настройки расчета и записи в архив контроллера.
        /// </summary>
        public MeasurePointCalculateOptions CalculateOptions { get; private set; }

        /// <summary>
        /// Возвращает или задает тип давления прибора.
        /// </summary>
        public PressureType DevicePressureType
        {
            // Passthrough to CalculateOptions, which wraps the model's calculation-and-storage
            // object.
            get => CalculateOptions.DevicePressureType;
            set
            {
                EnsureNotDeleted();
                CalculateOptions.DevicePressureType = value;
                SetModified();
            }
        }

        /// <summary>
        /// Датчики, установленные в точке учета.
        /// </summary>
        public MeasurePointSensorsInformation Sensors
        {
            get => sensors;
            internal set
            {
                // Null is rejected; sensors count as equipment information.
                sensors = value ?? throw new ArgumentNullException(nameof(value));
                AvailableInfo |= MeasurePointInfoFlags.Equipment;
            }
        }

        private MeasurePointSensorsInformation sensors;

        /// <summary>
        /// Связки точки учета с отчетами и шаблонами.
        /// </summary>
        public MeasurePointReportCollection Reports
        {
            get => reports;
            internal set
            {
                // Unlike the other internal setters, this one also marks the point modified.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                reports = value;
                AvailableInfo |= MeasurePointInfoFlags.Reports;
                SetModified();
            }
        }

        private MeasurePointReportCollection reports;

        /// <summary>
        /// Возвращает или задает состояние точки учета.
        /// </summary>
        public ServicingStatus.ServicingStatus ServicingStatus
        {
            get => _servicingStatus;
            set
            {
                EnsureNotDeleted();
                // Null is rejected; only the status Id goes into the save request.
                _servicingStatus = value ?? throw new ArgumentNullException(nameof(value));
                SetModified(nameof(ServicingStatus));
            }
        }

        private ServicingStatus.ServicingStatus _servicingStatus;

        /// <summary>
        /// Получает или задает абонента точки учета.
        /// </summary>
        public Customer Customer
        {
            get => _customer;
            set
            {
                EnsureNotDeleted();
                // The model's customer id is kept in step here, and CreateSaveParams reads it from
                // the model; a null customer clears the id.
                _customer = value;

                Model.CustomerId = value?.Id;

                AvailableInfo |= MeasurePointInfoFlags.Customer;
                SetModified(nameof(Customer));
            }
        }

        private Customer _customer;

        /// <summary>
        /// Loading path for the customer: same id sync and availability flag as the setter, but the
        /// point is not marked modified.
        /// </summary>
        internal void SetCustomerInternal(Customer customer)
        {
            _customer = customer;
            AvailableInfo |= MeasurePointInfoFlags.Customer;

            Model.CustomerId = customer?.Id;
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="MeasurePoint"/>.
        /// </summary>
        internal MeasurePoint(string title, SystemType systemType, RallatroServer server) : base(server)
        {
            // The model must exist before the setters below run, because Title, SystemType and
            // IsTwoChannels read and write it; only heat points start with two channels.
            Model = new Models.MeasurePoint
            {
                Title = title,
                SystemType = systemType,
                CalcAndStorage = new MeasurePointCalcAndStorageObject(),
                IsTwoChannels = systemType == SystemType.Heat
            };
            data = new MeasurePointData(this);
            // Options wrap the model's calc-and-storage object, so option edits land in the model
            // sent on save.
            CalculateOptions = new MeasurePointCalculateOptions(Model.CalcAndStorage);
            Attributes = new MeasurePointAttributeCollection();
            // Runs the title validation, so a null, empty or over-long title makes construction
            // throw.
            Title = title;
            // Validates the system type. Because the model already holds it, the previous and new
            // values are equal, so sensors are not rebuilt here.
            SystemType = systemType;
            dataParameters = GetDefaultDataParameters(systemType, Model.IsTwoChannels);
            // This assignment replaces the Attributes flag raised two lines above. The setters
            // that follow add ContractConsumption, Equipment and Reports back, so a new point ends
            // with those plus AutoPoll.
            AvailableInfo = MeasurePointInfoFlags.Equipment | MeasurePointInfoFlags.AutoPoll;
            Contract = new MeasurePointContract(this);
            ContractConsumption = new ContractConsumptionCollection(this);
            ConsumptionLimit = new ContractConsumptionCollection(this);
            Sensors = new MeasurePointSensorsInformation(this);
            Reports = new MeasurePointReportCollection(this);
            UnitsOfMeasurements = null;
            AutoPoll = new AutoPollList();
            // Gives a new point the status with Id 1, in Normal state with auto-poll and
            // diagnostics enabled.
            SetDefaultServicingSatatus();
            // A locally created point starts modified so that it is sent on first save.
            SetModified();
        }

        /// <summary>
        /// Создаёт новый экземпляр класса <see cref="MeasurePoint"/> на основе модели точки учета.
        /// </summary>
        internal MeasurePoint(Models.MeasurePoint model, ServicingStatus.ServicingStatus servicingStatus, RallatroServer server) : base(model.Id, server)
        {
            // Loaded points assign fields directly rather than through setters, so no validation
            // runs and AvailableInfo stays empty. Attributes, sensors, reports, consumption and
            // customer remain null until loaded, which is why later checks use null-conditional
            // access.
            Model = model;
            data = new MeasurePointData(this);
            number = model.ServiceNumber;
            // Copies element by element so the point holds its own array rather than the model's
            // list.
            dataParameters = new DataParameter[model.SelectedParamsList.Length];
            for (int i = 0; i < dataParameters.Length; i++)
                dataParameters[i] = model.SelectedParamsList[i];
            comment = model.Comment;
            fullTitle = model.FullTitle;
            address = model.Address;
            State = model.State;
            AutoPoll = new AutoPollList() { CommLinkType = model.CommLinkType };
            NodeId = model.NodeId;
            Contract = new MeasurePointContract(this, model.ContractHeat, model.ContractFlow, model.ContractPin,
                                                       model.ContractPout, model.ContractTin, model.ContractTout);
            showCalculatedData = model.ShowCalculatedData;
            showBadValues = model.ShowBadValues;
            reportingHour = model.ReportingHour;
            reportingDay = model.ReportingDay;
            reportingHourMode = model.ReportingHourMode;
            currentRatio = model.CurrentRatio;
            voltageRatio = model.VoltageRatio;
            counterId = model.CounterId;
            isReversibleFlow = model.IsReversibleFlow;
            isVirtual = model.IsVirtual;
            CalculateOptions = new MeasurePointCalculateOptions(model.CalcAndStorage);
            _servicingStatus = servicingStatus;
            // Null model units leave the collection null, so saving later sends no units.
            _unitsOfMeasurements = GetUnitsOfMeasurementFromInteropObject(model.MeasuredParameterUnitCollection);
            // A freshly loaded point matches the server, so all tracked changes are cleared.
            SetUnmodified();
        }

        /// <summary>
        /// Builds the full unit collection for the point's resource kind and overrides units only
        /// for categories present in the dictionary. Other categories keep their defaults, and
        /// extra dictionary keys are ignored.
        /// </summary>
        private MeasurePointUnitOfMeasurementCollection GetUnitsOfMeasurementFromInteropObject(Dictionary<DataParameterCategory, Unit> measurementObjects)
        {
            if (measurementObjects == null)
                return null;
            var units = new MeasurePointUnitOfMeasurementCollection(ResourceKind);
            foreach (MeasurePointUnitOfMeasurement item in units)
            {
                if (measurementObjects.ContainsKey(item.DataParameterCategory))
                    item.Unit = measurementObjects[item.DataParameterCategory];
            }
            // Loaded units are not edits, so the collection is marked unmodified.
            units.SetUnmodified();
            return units;
        }

        private void SetDefaultServicingSatatus()
        {
            // Sets the model's status id as well as the property, since a new point has no stored
            // status.
            Model.ServicingStatusId = 1;
            ServicingStatus = new ServicingStatus.ServicingStatus(new Models.ServicingStatus
            {
                Id = 1,
                Title = "Рабочий",
                DisableAutoPoll = false,
                DisableDiag = false,
                State = MeasurePointState.Normal
            }, Server);
        }

        /// <summary>
        /// Uses FullTitle, which is null for points not loaded from the server.
        /// </summary>
        public override string ToString() => FullTitle;

        /// <summary>
        /// Обновляет информацию о точке учета с сервера.
        /// </summary>
        public async Task RefreshAsync(MeasurePointInfoFlags flags)
        {
            // Refreshing needs a point that exists on the server and was not deleted; the
            // requested flags decide which related parts come back.
            EnsureNotDeleted();
            EnsureCreated();

            var point = await Server.MeasurePoints.GetByIdAsync(Id, flags).ConfigureAwait(false);
            CopyFrom(point);
        }

        /// <summary>
        /// Обновляет информацию о точке учета с сервера.
        /// </summary>
        public void Refresh(MeasurePointInfoFlags flags)
        {
            // Blocking wrapper over RefreshAsync.
            RefreshAsync(flags).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Copies a freshly fetched point into this instance. The basic fields are always copied,
        /// while each related part is copied only when the source's AvailableInfo says it was
        /// loaded. Fields not listed here, such as reporting settings and ratios, keep their
        /// current values.
        /// </summary>
        private void CopyFrom(MeasurePoint sourceMeasurePoint)
        {
            MeasurePointInfoFlags flags = sourceMeasurePoint.AvailableInfo;
            Model.Title = sourceMeasurePoint.Model.Title;
            Model.SystemType = sourceMeasurePoint.Model.SystemType;
            Model.AdmissionDate = sourceMeasurePoint.Model.AdmissionDate;
            comment = sourceMeasurePoint.comment;
            number = sourceMeasurePoint.number;
            Model.IsTwoChannels = sourceMeasurePoint.IsTwoChannels;
            State = sourceMeasurePoint.State;
            AutoPoll.CommLinkType = sourceMeasurePoint.AutoPoll.CommLinkType;
            // The contract is rebuilt from the source's values rather than shared with the source.
            Contract = new MeasurePointContract(this, sourceMeasurePoint.Contract.Heat, sourceMeasurePoint.Contract.Flow,sourceMeasurePoint.Contract.PressIn,
                                                sourceMeasurePoint.Contract.PressOut, sourceMeasurePoint.Contract.TempIn, sourceMeasurePoint.Contract.TempOut);

            if (flags.HasFlag(MeasurePointInfoFlags.Equipment))
            {
                // The device is set without binding info, and the source's binding object is then
                // taken over as a whole.
                SetDeviceInternal(sourceMeasurePoint.Device);                
                SetCounterInternal(sourceMeasurePoint.Counter);
                DeviceBinding = sourceMeasurePoint.DeviceBinding;
            }

            if (flags.HasFlag(MeasurePointInfoFlags.ContractConsumption))
            {
                ContractConsumption = sourceMeasurePoint.ContractConsumption;
                ConsumptionLimit = sourceMeasurePoint.ConsumptionLimit;
            }

            if (flags.HasFlag(MeasurePointInfoFlags.Attributes))
                Attributes = sourceMeasurePoint.attributes;

            if (flags.HasFlag(MeasurePointInfoFlags.Equipment))
                Sensors = sourceMeasurePoint.Sensors;

            if (flags.HasFlag(MeasurePointInfoFlags.AutoPoll))
            {
                // AutoPoll has a plain private setter, so its availability flag is added
                // explicitly here.
                AutoPoll = sourceMeasurePoint.AutoPoll;
                AvailableInfo |= MeasurePointInfoFlags.AutoPoll;
            }

            if (flags.HasFlag(MeasurePointInfoFlags.Reports))
                Reports = sourceMeasurePoint.Reports;

            if (flags.HasFlag(MeasurePointInfoFlags.Customer))
                Customer = sourceMeasurePoint.Customer;
        }

        /// <summary>
        /// Получение данных для графика температур
        /// </summary>
        public TemperatureChartData GetTemperatureChartData(DeviceDataType dataType, DateTime startDate, DateTime endDate)
        {
            // Blocking wrapper over the async chart request.
            return GetTemperatureChartDataAsync(dataType, startDate, endDate).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Получение данных для графика температур
        /// </summary>
        public Task<TemperatureChartData> GetTemperatureChartDataAsync(DeviceDataType dataType, DateTime startDate, DateTime endDate)
        {
            // Chart data exists only for a saved point, so this throws for a new one.
            EnsureCreated();
            return Server.TemperatureChart.GetDataForMeasurePoint(this, dataType, startDate, endDate);
        }

        /// <summary>
        /// Blocking wrapper over GetContractAnalysisDataAsync.
        /// </summary>
        public ContractAnalysisDataRecord[] GetContractAnalysisData(DeviceDataType deviceDataType, DateTime startDate, DateTime endDate, bool includeSummer)
        {
            return GetContractAnalysisDataAsync(deviceDataType, startDate, endDate, includeSummer).GetAwaiter().GetResult();
        }

        public ContractAnalysisDataRecord[] GetContractAnalysisData(DateTime startDate, DateTime endDate, bool includeSummer)
        {
            // This overload always analyses electric data.
            return GetContractAnalysisDataAsync(DeviceDataType.Electric, startDate, endDate, includeSummer).GetAwaiter().GetResult();
        }

        public Task<ContractAnalysisDataRecord[]> GetContractAnalysisDataAsync(DeviceDataType deviceDataType, DateTime startDate, DateTime endDate, bool includeSummer)
        {
            // Analysis requires a saved point.
            EnsureCreated();
            return Server.ContractAnalysis.GetDataForMeasurePoint(this, deviceDataType, startDate, endDate, includeSummer);
        }

        /// <summary>
        /// Gets the incident log.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        public IncidentLogRecord[] GetIncidentLog(DateTime startDate, DateTime endDate)
        {
            // Blocking wrapper over GetIncidentLogAsync.
            return GetIncidentLogAsync(startDate, endDate).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets the incident log.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        public Task<IncidentLogRecord[]> GetIncidentLogAsync(DateTime startDate, DateTime endDate)
        {
            // Looks up the log by this point's Id for the given date range.
            return Server.Incidents.GetMeasurePointIncidentLog(Id, startDate, endDate);
        }

        /// <inheritdoc />
        public Task<Incident[]> GetActiveIncidents()
        {
            // Returns the incidents the server currently reports for this point's Id.
            return Server.Incidents.GetMeasurePointIncidents(Id);
        }

        /// <summary>
        /// Builds the create/edit request from the current state, starting from caller-supplied
        /// parameters and model when present. Related parts are added only when their info is
        /// loaded or they report changes.
        /// </summary>
        protected virtual EditMeasurePointRequestParameters CreateSaveParams(EditMeasurePointRequestParameters externalParams)
        {
            var param = externalParams ?? new EditMeasurePointRequestParameters();
            var mp = param.MeasurePoint ?? new Models.MeasurePoint();

            if (IsNewRecord)
            {
                // The point type is sent only on creation.
                mp.Type = Type;
            }

            mp.Title = Title;
            mp.FullTitle = FullTitle;
            mp.SystemType = SystemType;
            mp.IsTwoChannels = IsTwoChannels;
            mp.Comment = Comment;
            mp.ContractHeat = Contract.Heat;
            mp.ContractFlow = Contract.Flow;
            mp.ContractPin = Contract.PressIn;
            mp.ContractPout = Contract.PressOut;
            mp.ContractTin = Contract.TempIn;
            mp.ContractTout = Contract.TempOut;
            mp.ReportingHour = ReportingHour;
            mp.ReportingDay = ReportingDay;
            mp.ReportingHourMode = ReportingHourMode;
            mp.ShowBadValues = ShowBadValues;
            mp.ShowCalculatedData = ShowCalculatedData;
            mp.CurrentRatio = CurrentRatio;
            mp.VoltageRatio = VoltageRatio;
            mp.AdmissionDate = AdmissionDate;
            mp.NodeId = NodeId;
            mp.IsVirtual = IsVirtual;
            mp.IsReversibleFlow = IsReversibleFlow;
            mp.ServicingStatusId = ServicingStatus.Id;
            // Flags are split again into single non-zero values, matching how the model stores
            // them.
            mp.DiagDataTypes = DiagDataTypes?.DeconstructFlags(x => x != 0).ToArray();
            mp.SelectedParamsList = DataParameters;

            // Units are sent only when a collection exists; a null collection leaves the request's
            // value untouched.
            if (_unitsOfMeasurements != null)
                mp.MeasuredParameterUnitCollection = _unitsOfMeasurements.ToDictionary(key => key.DataParameterCategory, value => value.Unit);

            mp.ServiceNumber = number;

            // Device data is sent only when equipment info is loaded and the device reference or
            // its binding changed. SetDevice with a null Device asks for the link to be removed.
            if (AvailableInfo.HasFlag(MeasurePointInfoFlags.Equipment))
            {
                if (isDeviceModified || (DeviceBinding?.IsModified ?? false))
                {
                    param.SetDevice = true;
                    if (device != null)
                    {
                        param.Device = new DeviceMeasurePointLink();
                        param.Device.DeviceId = device.Id;
                        // For a device without a driver interface the link carries only the device
                        // id; the driver's feature flags decide which binding parts go along.
                        if (device.Model.HasDriverInterface)
                        {
                            if (device.Model.DataInterface.Driver.Features.HasFlag(DeviceFeature.UseDeviceChannel))
                            {
                                param.Device.HeatLeadIn = DeviceBinding.Channels.HeatSystemNumber;
                                param.Device.SupplyChannelNumber = DeviceBinding.Channels.FlowChannelNumber;
                                param.Device.ReturnChannelNumber = DeviceBinding.Channels.ReturnChannelNumber;
                            }
                            if (device.Model.DataInterface.Driver.Features.HasFlag(DeviceFeature.UseDeviceCell))
                            {
                                // Only the parameter from each cell key is sent; the data type is
                                // taken from the bound cell itself.
                                param.Device.Cells = DeviceBinding.Cells.Select(x => new DeviceCellObject
                                {
                                    Parameter = x.Key.Item1,
                                    DataType = x.Value.Cell.DataType,
                                    CellId = x.Value.Cell.Id,
                                    PulseRatio = x.Value.PulseRatio,
                                    UnitId = (short?)x.Value.Unit
                                }).ToArray();

                            }
                            if (device.Model.DataInterface.Driver.Features.HasFlag(DeviceFeature.UseDeviceAddress))
                            {
                                // Address bindings send both key parts plus the address settings.
                                param.Device.AddressMap = DeviceBinding.Addresses.Select(x => new DeviceAddressObject
                                {
                                    Parameter = x.Key.Item1,
                                    DeviceDataType = x.Key.Item2,
                                    Address = x.Value.MemoryAddress,
                                    Multiplier = x.Value.Multiplier,
                                    Unit = x.Value.Unit,
                                    ArchiveDepth = x.Value.ArchiveDepth,
                                    DataType = x.Value.CellDataType
                                }).ToArray();
                            }
                        }
                    }
                    else
                    {
                        param.Device = null;
                    }
                }
            }

            // With equipment loaded the current counter decides the id, with null clearing it.
            // Otherwise the id loaded with the point is preserved.
            if (AvailableInfo.HasFlag(MeasurePointInfoFlags.Equipment))
            {
                if (counter != null)
                    mp.CounterId = counter.Id;
                else
                    mp.CounterId = null;
            }
            else
            {
                mp.CounterId = counterId;
            }

            // The model behind CalculateOptions is sent as is.
            mp.CalcAndStorage = CalculateOptions.Model;
            param.MeasurePoint = mp;

            // Attributes, reports, copy settings and expressions are each sent only when modified,
            // so unchanged parts are left out of the request.
            if (attributes != null && attributes.IsModified)
                param.MeasurePointCustomAttributes = SaveAttributes();

            if (Reports != null && Reports.IsModified)
                param.MeasurePointReports = Reports.Select(r => new Interop.MeasurePointReport
                {
                    ReportId = r.Report.Id,
                    ReportTemplateId = r.ReportTemplate.Id
                }).ToArray();

            if (CopySettings.IsModified)
                param.DataCopySettings = CreateDataCopySettings(CopySettings);

            if (Expressions?.IsModified??false)
                param.Expressions = Expressions.ToArray();

            // Customer id comes from the model, which the Customer setter keeps in step.
            mp.CustomerId = Model.CustomerId;

            return param;
        }

        /// <summary>
        /// Contract and limit consumption are saved with their own request, sent only when either
        /// collection changed; the unchanged one is left unset in the container.
        /// </summary>
        private async Task SaveContractAndLimits()
        {
            if ((ContractConsumption?.IsModified??false) || (ConsumptionLimit?.IsModified??false))
            {
                var parameters = new Models.ContractConsumptionContainer();
                if (ContractConsumption?.IsModified??false)
                    parameters.Contract = CreateSaveParamsContractConsumption(ContractConsumption);
                if (ConsumptionLimit?.IsModified??false)
                    parameters.Limit = CreateSaveParamsContractConsumption(ConsumptionLimit);

                // Uses the point's Id, so this must run after the point exists on the server.
                await new ContractConsumptionClient(Client).SetMeasurePointContractAsync(Id, parameters).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Turns copy settings into at most two entries: inlet pressure from the cold-water point
        /// when its id is set, and outdoor temperature when copying is enabled. With both set the
        /// result has two entries; with neither it is empty.
        /// </summary>
        private Models.MeasurePointDataCopySettings[] CreateDataCopySettings(DataCopySettings copySettings)
        {
            var settingsList = new List<Models.MeasurePointDataCopySettings>();
            if (copySettings.ColdWaterMeasurePointId.HasValue)
            {
                settingsList.Add(new Models.MeasurePointDataCopySettings
                {
                    DataParameter = DataParameter.P_in,
                    SourceMeasurePointId = copySettings.ColdWaterMeasurePointId,
                });
            }
            if (copySettings.CopyOutdoorTemperature)
            {
                settingsList.Add(new Models.MeasurePointDataCopySettings
                {
                    DataParameter = DataParameter.T_out,
                    SourceMeasurePointId = copySettings.OutdoorMeasurePointId,
                });
            }

            return settingsList.ToArray();
        }

        /// <summary>
        /// Converts each attribute key-value pair into a model attribute, keeping collection order.
        /// </summary>
        private Models.MeasurePointCustomAttribute[] SaveAttributes()
        {
            var list = new List<Models.MeasurePointCustomAttribute>(attributes.Count);
            foreach (var item in attributes)
            {
                list.Add(new Models.MeasurePointCustomAttribute(item.Key, item.Value));
            }
            return list.ToArray();
        }

        /// <summary>
        /// All items are validated before any is converted, so a bad item stops the save without a
        /// partial list.
        /// </summary>
        private Models.MonthContractConsumption[] CreateSaveParamsContractConsumption(ContractConsumptionCollection collection)
        {
            foreach (var item in collection)
            {
                if (item.ContractDataParameter == DataParameter.None)
                    throw new ArgumentException("Измеряемый параметр для договорного или лимитного потребления должен быть задан.");
                // Years 1998 through 2050 are accepted; for example 1997 or 2051 throws.
                if (item.Year < 1998 || item.Year > 2050)
                    throw new ArgumentOutOfRangeException("Год в договорном или лимитном потреблении не может быть меньше 1998 и больше 2050.");
            }
                
            var items = new List<Models.MonthContractConsumption>();
            // Copies the parameter, year and all twelve monthly values of each item into a model
            // record.
            foreach (var item in collection)
            {
                var record = new Models.MonthContractConsumption();
                record.ContractDataParameter = item.ContractDataParameter;
                record.Year = item.Year;
                record.Jan = item.Jan;
                record.Feb = item.Feb;
                record.Mar = item.Mar;
                record.Apr = item.Apr;
                record.May = item.May;
                record.Jun = item.Jun;
                record.Jul = item.Jul;
                record.Aug = item.Aug;
                record.Sep = item.Sep;
                record.Oct = item.Oct;
                record.Nov = item.Nov;
                record.Dec = item.Dec;

                items.Add(record);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Сохраняет точку учета на сервере.
        /// </summary>
        protected override async Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // Permission and consistency checks run before any request is built.
            CheckSaveIsAllowed();

            var saveOptions = options as SaveMeasurePointOptions;
            // Options of the measure-point kind may supply a base request and a status start date;
            // other option types get defaults.
            var param = CreateSaveParams(saveOptions?.Params);
            param.Force = options?.Force ?? false;
            param.StatusChangeDate = saveOptions?.ServicingStatusStartDate;
            Interop.SaveMeasurePointResponseParameters result;
            // The same request body is used for creation and for editing; only the client call
            // differs.
            result = IsNewRecord ? 
                await Client.CreateMeasurePoint(param).ConfigureAwait(false)
                : await Client.EditMeasurePoint(Id.ToId(), param).ConfigureAwait(false);

            // IsNewRecord is still true here for a created point, so the response goes through the
            // default handling for new records.
            if (IsNewRecord)
                DefaultSaveHandler(result);

            // Sensors without equipment are left out of the request; this and the next requests
            // address the point by Id, so they run after the main save.
            if (Sensors?.IsModified ?? false)
                await SetSensorsAsync(Sensors.GetAllSensors().Where(x => x.Equipment != null)).ConfigureAwait(false);

            await SaveContractAndLimits().ConfigureAwait(false);

            // Auto-poll is saved only when its info is loaded and it changed, then marked clean
            // once the request succeeds.
            if (AvailableInfo.HasFlag(MeasurePointInfoFlags.AutoPoll) && AutoPoll.IsModified)
            {
                await SetAutoPollAsync(AutoPoll).ConfigureAwait(false);
                AutoPoll.SetUnmodified();
            }
    
            return result;
        }

        /// <summary>
        /// Converts every schedule and attaches backup-poll settings only when present.
        /// </summary>
        private Task SetAutoPollAsync(AutoPollList autoPoll)
        {
            var param = new Interop.SetMeasurePointAutoPollRequest
            {
                Schedules = autoPoll.Select(x => GetInteropAutoPoll(x)).ToArray()
            };
            if (autoPoll.BackupPoll != null)
            {
                param.Backup = new Interop.BackupPollSettings
                {
                    ConnectionId = autoPoll.BackupPoll.ConnectionId,
                    StartTime = autoPoll.BackupPoll.StartTime,
                    RunOnAutoPollAttemptsEnded = autoPoll.BackupPoll.RunOnAutoPollAttemptsEnded
                };
            }

            return Client.SetMeasurePointAutoPoll(Id.ToId(), param);
        }

        private Interop.AutoPollParameters GetInteropAutoPoll(AutoPoll autoPoll)
        {
            // Each entry must be non-null and have a positive connection id.
            if (autoPoll == null)
                throw new ArgumentNullException(nameof(autoPoll));
            if (autoPoll.PollConnectionId <= 0)
                ThrowHelper.ThrowInvalidIdentifierException(nameof(autoPoll.PollConnectionId));

            // MaxAttempts feeds both the GPRS session count and the schedule's attempt limit; the
            // continuous interval goes out as whole milliseconds, e.g. 30 seconds becomes 30000.
            return new Interop.AutoPollParameters
            {
                TaskId = autoPoll.TaskId,
                IsGprsControllerStartedTask = autoPoll.IsGprsControllerStarted,
                PollConnectionId = autoPoll.PollConnectionId,
                MaxGprsSessionCount = autoPoll.MaxAttempts,
                PerformTimeCorrection = autoPoll.PerformTimeCorrection,
                RequestedDataMask = autoPoll.RequestedDataMask,
                StartAutoPollDate = autoPoll.StartPollDate,
                IsDefault = autoPoll.IsDefault,
                IsContinuous = autoPoll.IsContinuous,
                ContinuousCurrentPollInterval = (int)autoPoll.ContinuousPollInterval.TotalMilliseconds,
                TaskSchedule = new Interop.UpdatePollTaskScheduleRequestParameters
                {
                    NextAttemptDelay = autoPoll.NextAttemptDelay,
                    MaxAttempts = autoPoll.MaxAttempts,
                    AttemptsWindowMinutes = autoPoll.AttemptsWindowMinutes,
                    Schedule = autoPoll.Schedule.Model
                }
            };
        }

        /// <summary>
        /// Save is refused without edit rights; power-profile hourly calculation is allowed only
        /// for electricity; reversible flow only for cold water, hot water or heat.
        /// </summary>
        private void CheckSaveIsAllowed()
        {
            if (!Server.IsPermissionGranted(AccessRight.EditMeasurePoint))
                throw new PermissionDeniedException("Редактирование точек учета запрещено для текущего пользователя.");
            if (SystemType != SystemType.Electricity && CalculateOptions.CalculateMissingHourConsumption == MissingConsumptionCalculationMode.ByPowerProfile)
                throw new InvalidOperationException("Расчет часового архива по профилю мощности возможен только для систем электроснабжения.");
            if (IsReversibleFlow && SystemType != SystemType.ColdWater && SystemType != SystemType.Heat && SystemType != SystemType.HotWater)
                throw new InvalidOperationException("Свойство IsReversibleFlow может иметь значение true только для систем ХВС, ГВС и Теплоснабжения.");
        }

        /// <summary>
        /// Обработка данных, полученных после сохранения на сервере.
        /// </summary>
        protected internal override void ProcessSaveResponseData(BaseSaveResponseParameters param)
        {
            // For new points only, a number assigned by the server replaces the local one; without
            // one the local number stays.
            var result = (SaveMeasurePointResponseParameters)param;
            if (IsNewRecord)
            {
                if (result.Number != null)
                    number = result.Number.Value;
            }
        }

        /// <summary>
        /// Sends the whole sensor list as the install list for this point, each entry with both
        /// current values zero. Every sensor needs non-null equipment, and an empty list sends an
        /// empty install list.
        /// </summary>
        public async Task SetSensorsAsync(IEnumerable<Sensor> sensorList)
        {
            EnsureCreatedAndNotDeleted();

            var items = new List<MeasurePointSensorRequestParameters>();
            foreach (var item in sensorList)
            {
                var sensor = new Models.Sensor
                {
                    MeasurePointId = Id,
                    EquipmentId = item.Equipment.Id,
                    Parameter = item.Parameter
                };

                var sensorItem = new MeasurePointSensorRequestParameters
                {
                    CurrentValue1 = 0,
                    CurrentValue2 = 0,
                    Sensor = sensor
                };
                items.Add(sensorItem);
            }
            EditMeasurePointSensorsRequestParameters saveParams = new EditMeasurePointSensorsRequestParameters();
            saveParams.InstallList = items.ToArray();

            await new MeasurePointSensorsClient(Client).SetMeasurePointSensorsAsync(Id, saveParams);
        }


        /// <summary>
        /// The point counts as modified when its own state, the device link, or any tracked related
        /// part has changes.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                if (base.IsModified)
                    return true;
                if (isDeviceModified)
                    return true;
                if (DeviceBinding?.IsModified ?? false)
                    return true;
                if (Contract.IsModified)
                    return true;
                if (Attributes?.IsModified ?? false)
                    return true;
                if (CalculateOptions.IsModified)
                    return true;
                if (AutoPoll.IsModified)
                    return true;
                if (Reports?.IsModified ?? false)
                    return true;
                if (ContractConsumption != null && ContractConsumption.IsModified)
                    return true;
                if (ConsumptionLimit != null && ConsumptionLimit.IsModified)
                    return true;
                if (CopySettings.IsModified)
                    return true;
                if (Expressions?.IsModified ?? false)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Resets the point's own state plus the device, binding, contract, options and units.
        /// Attributes, reports, auto-poll, consumption, copy settings and expressions keep their
        /// own flags.
        /// </summary>
        protected override void SetUnmodified()
        {
            base.SetUnmodified();
            isDeviceModified = false;
            DeviceBinding?.SetUnmodified();
            Contract?.SetUnmodified();
            CalculateOptions.SetUnmodified();
            _unitsOfMeasurements?.SetUnmodified();
        }

        protected override async Task DeleteCore(bool force)
        {
            // Deletion needs its own permission, checked before the request; force is passed
            // through to the server.
            if (!Server.IsPermissionGranted(AccessRight.DeleteMeasurePoint))
                throw new PermissionDeniedException("Удаление точек учета запрещено для текущего пользователя.");

            await new MeasurePointsClient(Client).DeleteAsync(Id, force);
        }

        /// <summary>
        /// Получает или задает список автоопроса для данной точки учета.
        /// </summary>
        public AutoPollList AutoPoll { get; private set; }

        /// <summary>
        /// Created in both constructors, but handed out only through Data once the point exists.
        /// </summary>
        private MeasurePointData data;

        /// <summary>
        /// Предоставляет интерфейс доступа к данным точки учета.
        /// </summary>
        /// <exception cref="InvalidOperationException">Если точка учета не находится в БД.</exception>
        public MeasurePointData Data
        {
            get
            {
                // New or invalid records have no server data, so access throws instead of
                // returning the object.
                if (IsNewRecord || IsInvalidRecord)
                    throw new InvalidOperationException("Операции над данными возможны только для существующей точки учета.");
                return data;
            }
        }

        IMeasurePointData IMeasurePoint.Data => Data;

        /// <summary>
        /// Возвращает набор параметров данных по умолчанию для указанной точки учета с учетом количества каналов.
        /// </summary>
        /// <param name="systemType">Тип точки учета.</param>
        /// <param name="isTwoChannels">Наличие у точки учета второго канала.</param>
        public static DataParameter[] GetDefaultDataParameters(SystemType systemType, bool isTwoChannels)
        {
            // Default parameter set depends on both system type and channel count.
            return DataParameterDescriptor.GetDefaultDataParametersBySystemType(systemType, isTwoChannels);
        }

        /// <summary>
        /// Возвращает набор доступных параметров данных для указанной точки учета.
        /// </summary>
        public DataParameter[] GetDataParameters()
        {
            return GetDataParametersBySystemType(SystemType);
        }

        /// <summary>
        /// Возвращает набор доступных параметров данных для указанного типа точки учета.
        /// </summary>
        public static DataParameter[] GetDataParametersBySystemType(SystemType systemType)
        {
            // Each descriptor lists the systems it applies to as flags, and a parameter is kept
            // when that set includes the given system.
            return DataParameterDescriptor.Params.Where(x => x.SystemTypes.HasFlag(systemType)).Select(x => x.DataParameter).ToArray();
        }

        /// <summary>
        /// Возвращает набор доступных параметров данных для указанного вида ресурса.
        /// </summary>
        public static DataParameter[] GetDataParametersByResourceKind(ResourceKind resourceKind)
        {
            // Only water, gas and electricity resource kinds are handled; any other value throws.
            switch (resourceKind)
            {
                case ResourceKind.Water:
                    return DataParameterDescriptor.Params.Where(x => x.ResourceKinds.HasFlag(ResourceKind.Water)).Select(x => x.DataParameter).ToArray();
                case ResourceKind.Gas:
                    return DataParameterDescriptor.Params.Where(x => x.ResourceKinds.HasFlag(ResourceKind.Gas)).Select(x => x.DataParameter).ToArray();
                case ResourceKind.Electricity:
                    return DataParameterDescriptor.Params.Where(x => x.ResourceKinds.HasFlag(ResourceKind.Electricity)).Select(x => x.DataParameter).ToArray();
                default:
                    throw new InvalidEnumArgumentException(nameof(resourceKind), (int)resourceKind, typeof(ResourceKind));
            }
        }

        /// <summary>
        /// Задает счетчик без обновления значения <see cref="Models.MeasurePoint.CounterId"/>.
        /// </summary>
        internal void SetCounterInternal(Equipment counter)
        {
            // Marks equipment info available but leaves the model's counter id alone.
            this.counter = counter;
            AvailableInfo |= MeasurePointInfoFlags.Equipment;
        }

        /// <summary>
        /// Rebuilds the auto-poll list from server poll tasks, replacing any existing entries. Each
        /// task must contain an entry for this point's Id, otherwise First throws.
        /// </summary>
        internal void SetAutoPollInternal(IEnumerable<PollTask> autoPollTasks, Interop.BackupPollSettings backupPoll)
        {
            if (autoPollTasks == null)
                throw new ArgumentNullException(nameof(autoPollTasks));

            AvailableInfo |= MeasurePointInfoFlags.AutoPoll;
            AutoPoll.Clear();
            foreach (var pollTask in autoPollTasks)
            {
                var measurePoint = pollTask.MeasurePoints.First(x => x.MeasurePointId == Id);
                var item = new AutoPoll(pollTask)
                {
                    PollConnectionId = pollTask.PollConnectionId,
                    RequestedDataMask = measurePoint.RequestedDataMask,
                    PerformTimeCorrection = measurePoint.PerformTimeCorrection,
                    IsDefault = measurePoint.IsDefault,
                    IsGprsControllerStarted = pollTask.Type == PollTaskType.GprsControllerStarted,
                    MaxAttempts = pollTask.MaxAttempts,
                    AttemptsWindowMinutes = pollTask.AttemptsWindowMinutes,
                    NextAttemptDelay = pollTask.NextAttemptDelay,
                    StartPollDate = measurePoint.AutoPollStartDate ?? DateTime.MinValue,
                    IsContinuous = measurePoint.IsContinuous,
                    ContinuousPollInterval = TimeSpan.FromMilliseconds(pollTask.PollInstantInterval)
                };
                AutoPoll.Add(item);
            }
            if (backupPoll != null)
            {
                AutoPoll.BackupPoll = new Core.MeasurePoints.BackupPollSettings
                {
                    ConnectionId = backupPoll.ConnectionId,
                    StartTime = backupPoll.StartTime,
                    RunOnAutoPollAttemptsEnded = backupPoll.RunOnAutoPollAttemptsEnded
                };
            }
            // Loaded schedules are not edits, so the list is marked clean and not resent on the
            // next save.
            AutoPoll.SetUnmodified();
        }

        /// <summary>
        /// Public forwarder to the internal loader.
        /// </summary>
        [Obsolete("Do not use! Will be removed in next version!")]
        public void __SetAutoPollInternal(IEnumerable<PollTask> autoPollTasks, Interop.BackupPollSettings backupPoll)
           => SetAutoPollInternal(autoPollTasks, backupPoll);

        /// <summary>
        /// Конвертирование типа системы в тип ресурса
        /// </summary>
        /// <param name="systemType">Тип системы</param>
        /// <returns>Тип ресурса</returns>
        public static ResourceKind SystemTypeToResourceKind(SystemType systemType)
        {
            // The resource kind is read from the system type's descriptor.
            return SystemTypeDescriptor.Get(systemType).Resource;
        }

        /// <summary>
        /// Creates a fresh unit collection for the current resource kind without marking the point
        /// modified; a non-null collection is then sent on save.
        /// </summary>
        public void InitializeUnitsOfMeasurement()
        {
            _unitsOfMeasurements = new MeasurePointUnitOfMeasurementCollection(ResourceKind);
        }

        [Obsolete("Метод предназначен для внутреннего использования и будет удалён в одном из следующих обновлений. Воспользуйтесь перегрузкой SaveAsync, принимающей SaveOptions.")]
        public async Task SaveAsync(SaveMeasurePointOptions options)
        {
            // Forwards to the base save, which reaches SaveCore with these options.
            await base.SaveAsync(options);
        }

        [Obsolete("Класс предназначен для внутреннего использования и будет удалён в одном из следующих обновлений.")]
        public class SaveMeasurePointOptions : SaveOptions
        {
            /// <summary>
            /// When set, serves as the starting request that CreateSaveParams fills in.
            /// </summary>
            public Interop.EditMeasurePointRequestParameters Params;
            /// <summary>
            /// Sent as the status change date of the save request.
            /// </summary>
            public DateTime? ServicingStatusStartDate { get; set; }
        }
    }
}
