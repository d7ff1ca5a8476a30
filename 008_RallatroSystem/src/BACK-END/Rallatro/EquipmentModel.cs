using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Utils;
using Models = Rallatro.Models;
using RallatroUtils = Rallatro.Utils;

namespace Rallatro.Core;

/// <summary>
/// Представляет модель оборудования.
/// </summary>
public sealed class EquipmentModel : EditableRecord
{
    /// <summary>Максимальная длина наименования модели оборудования.</summary>
    public const int MaxTitleLength = 100;

    /// <summary>Максимальная длина полного наименования модели оборудования.</summary>
    public const int MaxLongTitleLength = 200;

    /// <summary>Максимальная длина формата серийного номера.</summary>
    public const int MaxSerialNumberFormatLength = 100;

    /// <summary>Максимальная длина комментария к формату серийного номера.</summary>
    public const int MaxSerialNumberCommentLength = 200;

    /// <summary>Максимальная длина комментария модели оборудования.</summary>
    public const int MaxCommentLength = 1000;

    /// <summary>Максимальная длина номера регистра состояния.</summary>
    public const int MaxStateRegisterNumberTextEdit = 30;

    /// <summary>
    /// Only Title and UseUniversalModbusDriver are stored in this object. All other values live in
    /// the fields below and are copied into a new object when saving.
    /// </summary>
    private readonly Models.EquipmentModel _model;
    private string _longTitle;
    private string _reportTitle;
    private EquipmentCapabilities _capabilities;
    private string _comment;
    private string _serialNumberFormat;
    private string _serialNumberComment;
    private string _stateRegisterTitle;
    private byte _calibrationInterval;
    private SystemType _supportedSystemTypes;
    private bool _isTemperatureSensor;
    private bool _isPressureSensor;
    private bool _isFlowSensor;
    private bool _isElectricMeter;
    private bool _isCurrentTransformer;
    private bool _isVoltageTransformer;
    private bool _isPressureDropSensor;
    private ControllerFeatures _modemFeatures;
    private Poll.CommunicationLink _supportedCommLinks;
    private Poll.GsmCallType _supportedCallTypes;
    private byte _dryContactCount;
    private ICollection<Models.EquipmentModelAttributeValue> _customAttributes;

    /// <summary>
    /// Модель является стандартной (не удаляется и не редактируется). Изменяется индивидуально для каждого пользователя.
    /// </summary>
    public bool IsSystem { get; private set; }

    /// <summary>
    /// Наименование модели оборудования. Длина не может превышать 100 символов.
    /// </summary>
    public string Title
    {
        get => _model.Title;
        set
        {
            EnsureNotDeleted();

            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // An empty title is rejected as well as null, so Title never becomes empty. The limit
            // counts characters, so a 101-character title throws.
            if (value.Length == 0)
                ThrowHelper.ThrowEmptyValueException(nameof(value));

            if (value.Length > MaxTitleLength)
                throw new ArgumentException($"Длина наименования не может превышать {MaxTitleLength} символов.", nameof(value));

            _model.Title = value;
            SetModified();
        }
    }

    /// <summary>
    /// Полное наименование модели оборудования. Длина не может превышать 200 символов.
    /// </summary>
    public string LongTitle
    {
        get => _longTitle;
        set
        {
            EnsureNotDeleted();

            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // LongTitle may be empty. Only null and lengths over 200 are refused.
            if (value.Length > MaxLongTitleLength)
                throw new ArgumentException($"Длина полного наименования не может превышать {MaxLongTitleLength} символов.", nameof(value));

            _longTitle = value;
            SetModified();
        }
    }

    /// <summary>
    /// Сокращенное название модели, которое будет использовано при формировании отчетов
    /// об "архивах".
    /// </summary>
    public string ReportTitle
    {
        get => _reportTitle;
        set
        {
            // Unlike the other setters, this one accepts null. Assigning the same value does not
            // mark the record modified.
            if (value != _reportTitle)
            {
                _reportTitle = value;
                SetModified(nameof(ReportTitle));
            }
        }
    }

    /// <summary>
    /// Возможности, поддерживаемые системой.
    /// </summary>
    public EquipmentCapabilities Capabilities
    {
        get => _capabilities;
        set
        {
            // Any flag combination is stored as given. IsGauge, IsSensor, IsDct and the other
            // derived properties read it on every access.
            EnsureNotDeleted();
            _capabilities = value;
            SetModified();
        }
    }

    /// <summary>
    /// Комментарий к модели оборудования. Длина не должна превышать 1000 символов.
    /// </summary>
    public string Comment
    {
        get => _comment;
        set
        {
            EnsureNotDeleted();

            if (value == null)
                throw new ArgumentNullException(nameof(value));

            if (value.Length > MaxCommentLength)
                throw new ArgumentException($"Длина комментирия не может превышать {MaxCommentLength} символов.", nameof(value));

            _comment = value;
            SetModified();
        }
    }

    /// <summary>
    /// Формат серийного номера. Длина не дожна превышать 100 символов.
    /// </summary>
    public string SerialNumberFormat
    {
        get => _serialNumberFormat;
        set
        {
            EnsureNotDeleted();

            if (value == null)
                throw new ArgumentNullException(nameof(value));

            if (value.Length > MaxSerialNumberFormatLength)
                throw new ArgumentException($"Длина формата серийного номера не может превышать {MaxSerialNumberFormatLength} символов.", nameof(value));

            _serialNumberFormat = value;
            SetModified();
        }
    }

    /// <summary>
    /// Комментарий к формату серийного номера. Длина не дожна превышать 200 символов.
    /// </summary>
    public string SerialNumberComment
    {
        get => _serialNumberComment;
        set
        {
            EnsureNotDeleted();

            if (value == null)
                throw new ArgumentNullException(nameof(value));

            if (value.Length > MaxSerialNumberCommentLength)
                throw new ArgumentException($"Длина комментирия к формату серийного номера не может превышать {MaxSerialNumberCommentLength} символов.", nameof(value));

            _serialNumberComment = value;
            SetModified();
        }
    }

    /// <summary>
    /// Список номеров регистров состояния.
    /// </summary>
    public List<Models.StateRegisterNumber> StateRegisterNumbers { get; } = new();

    /// <summary>
    /// Заголовок регистра состояния.
    /// </summary>
    public string StateRegisterTitle
    {
        get => _stateRegisterTitle;
        set
        {
            EnsureNotDeleted();
            _stateRegisterTitle = value ?? throw new ArgumentNullException(nameof(value));
            SetModified();
        }
    }

    /// <summary>
    /// Межповерочный, или межкалибровочный, интервал в месяцах.
    /// </summary>
    public byte CalibrationInterval
    {
        get => _calibrationInterval;
        set
        {
            EnsureNotDeleted();
            _calibrationInterval = value;
            SetModified();
        }
    }

    /// <summary>
    /// Поддерживаемые системы учета.
    /// </summary>
    public SystemType SupportedSystemTypes
    {
        get => _supportedSystemTypes;
        set
        {
            EnsureNotDeleted();
            _supportedSystemTypes = value;
            SetModified();
        }
    }

    /// <summary>
    /// Является ли модель температурным датчиком. Действительно только если свойство
    /// <see cref="IsGauge"/> имеет значение 'true'.
    /// </summary>
    public bool IsTemperatureSensor
    {
        get => _isTemperatureSensor;
        set
        {
            EnsureNotDeleted();
            _isTemperatureSensor = value;
            SetModified();
        }
    }

    /// <summary>
    /// Является ли модель датчиком давления. Действительно только если свойство
    /// <see cref="IsGauge"/> имеет значение 'true'.
    /// </summary>
    public bool IsPressureSensor
    {
        get => _isPressureSensor;
        set
        {
            EnsureNotDeleted();
            _isPressureSensor = value;
            SetModified();
        }
    }

    /// <summary>
    /// Является ли модель датчиком расхода (объемного или массового). Действительно только
    /// если свойство <see cref="IsGauge"/> имеет значение 'true'.
    /// </summary>
    public bool IsFlowSensor
    {
        get => _isFlowSensor;
        set
        {
            EnsureNotDeleted();
            _isFlowSensor = value;
            SetModified();
        }
    }

    /// <summary>
    /// Является ли модель прибором учета электроэнергии. Действительно только если свойство
    /// <see cref="IsGauge"/> имеет значение 'true'.
    /// </summary>
    public bool IsElectricMeter
    {
        get => _isElectricMeter;
        set
        {
            EnsureNotDeleted();
            _isElectricMeter = value;
            SetModified();
        }
    }

    /// <summary>
    /// Является ли модель датчиком тока или трансформатором тока
    /// </summary>
    public bool IsCurrentTransformer
    {
        get => _isCurrentTransformer;
        set
        {
            EnsureNotDeleted();
            _isCurrentTransformer = value;
            SetModified(nameof(IsCurrentTransformer));
        }
    }

    /// <summary>
    /// Является ли модель датчиком напряжения или трансформатором напряжения
    /// </summary>
    public bool IsVoltageTransformer
    {
        get => _isVoltageTransformer;
        set
        {
            EnsureNotDeleted();
            _isVoltageTransformer = value;
            SetModified(nameof(IsVoltageTransformer));
        }
    }

    /// <summary>
    /// Является ли модель датчиком напряжения или тока
    /// </summary>
    public bool IsTransformer => IsVoltageTransformer || IsCurrentTransformer;

    /// <summary>
    /// Является ли модель датчиком перепада давления или перепадоизмерительным устройством
    /// </summary>
    public bool IsPressureDropSensor
    {
        get => _isPressureDropSensor;
        set
        {
            EnsureNotDeleted();
            _isPressureDropSensor = value;
            SetModified(nameof(IsPressureDropSensor));
        }
    }

    /// <summary>
    /// Определяет, настроен ли интерфейс данных для работы с моделью оборудования.
    /// </summary>
    public bool HasDataInterface => DataInterface != null;

    /// <summary>
    /// Определяет, содержится ли программное обеспечение чтения/записи в составе
    /// интерфейса данных модели оборудования.
    /// </summary>
    public bool HasDriverInterface => DataInterface != null && DataInterface.Driver != null;

    /// <summary>
    /// Возвращает или задает флаг, определяющий необходимость использования универсального
    /// драйвера для протокола ModBus
    /// </summary>
    public bool UseUniversalModbusDriver
    {
        get => _model.UseUniversalModbusDriver;
        set
        {
            // This writes straight into the wrapped model, and SaveCore copies the value from
            // there.
            _model.UseUniversalModbusDriver = value;
            SetModified(nameof(UseUniversalModbusDriver));
        }
    }

    /// <summary>
    /// Возвращает или задает возможности коммуникационного устройства.
    /// </summary>
    public ControllerFeatures CommDeviceFeatures
    {
        get => _modemFeatures;
        set
        {
            EnsureNotDeleted();
            _modemFeatures = value;
            SetModified();
        }
    }

    /// <summary>
    /// Возвращает типы последовательных интерфейсов, поддерживаемых коммуникационным устройством.
    /// </summary>
    public Poll.CommunicationLink SupportedCommLinks
    {
        get => _supportedCommLinks;
        set
        {
            EnsureNotDeleted();
            _supportedCommLinks = value;
            SetModified();
        }
    }

    /// <summary>
    /// Возвращает типы поддерживаемых звонков.
    /// </summary>
    public Poll.GsmCallType SupportedCallTypes
    {
        get => _supportedCallTypes;
        set
        {
            EnsureNotDeleted();
            _supportedCallTypes = value;
            SetModified();
        }
    }

    /// <summary>
    /// Модели коммуникационных портов, физически расположенных на коммуникационном устройстве или поддерживаемых им.
    /// </summary>
    public ReadOnlyCollection<CommDevicePort> CommDevicePorts { get; internal set; }

    /// <summary>
    /// Возвращает значение, определяющее, требуется ли выбор порта опроса для устройства.
    /// </summary>
    public bool RequiresPollPort => CommDeviceFeatures.HasFlag(ControllerFeatures.RequiresPollPort);

    /// <summary>
    /// Возвращает значение, определяющее, использует ли модель устройства идентификатор.
    /// </summary>
    public bool RequiresIdentifier => SupportedCommLinks.HasFlag(Poll.CommunicationLink.Ip);

    /// <summary>
    /// Возвращает или задает количество сухих контактов, доступных для подключения к двоично-числовому выходу модема.
    /// </summary>
    public byte DryContactCount
    {
        get => _dryContactCount;
        set
        {
            EnsureNotDeleted();
            _dryContactCount = value;
            SetModified();
        }
    }

    /// <summary>
    /// Определяет является ли данная модель регистрирующим прибором.
    /// </summary>
    /// <value><b>true</b> - если данная модель является регистрирующим прибором; <b>false</b> - иначе.</value>
    public bool IsGauge => Capabilities.HasFlag(EquipmentCapabilities.Gauge);

    /// <summary>
    /// Является ли модель датчиком или расходомером.
    /// </summary>
    public bool IsSensor => Capabilities.HasFlag(EquipmentCapabilities.Gauge)
        && (_isTemperatureSensor || _isPressureSensor || _isFlowSensor || _isElectricMeter);

    /// <summary>
    /// Является ли модель коммуникационным устройством.
    /// </summary>
    public bool IsCommunicationDevice => Capabilities.HasFlag(EquipmentCapabilities.CommunicationDevice);

    /// <summary>
    /// Является ли модель системой телемеханики.
    /// </summary>
    public bool IsSignaling => Capabilities.HasFlag(EquipmentCapabilities.Dct);

    /// <summary>
    /// Является ли модель регулятором.
    /// </summary>
    public bool IsRegulator => Capabilities.HasFlag(EquipmentCapabilities.Regulator);

    /// <summary>
    /// Является ли модель устройством сбора данных и телемеханики.
    /// </summary>
    public bool IsDct => Capabilities.HasFlag(EquipmentCapabilities.Dct);

    /// <summary>
    /// Является ли модель стандартным устройством укомплектования.
    /// </summary>
    public bool IsOther => Capabilities == EquipmentCapabilities.Other;

    /// <summary>
    /// Модификации модели оборудования.
    /// </summary>
    public EquipmentModelModificationCollection Modifications { get; internal set; }

    /// <summary>
    /// Дополнительные атрибуты.
    /// </summary>
    public ICollection<Models.EquipmentModelAttributeValue> CustomAttributes
    {
        get => _customAttributes;
        set
        {
            // The collection is kept by reference, not copied. Later changes made through the same
            // reference do not mark the record modified.
            _customAttributes = value;
            SetModified(nameof(CustomAttributes));
        }
    }

    /// <summary>
    /// Возвращает параметры интерфейса данных контроллера.
    /// </summary>
    public DataInterfaceProperties DataInterface { get; private set; }

    /// <summary>
    /// This constructor is used for a new record. There is no id yet and Modifications starts
    /// empty. The record is marked modified so the first save creates it.
    /// </summary>
    internal EquipmentModel(string title, RallatroServer server) : base(server)
    {
        if (title == null)
            throw new ArgumentNullException(nameof(title));

        if (title.Length == 0)
            ThrowHelper.ThrowEmptyValueException(nameof(title));

        _model = new Models.EquipmentModel { Title = title };
        Modifications = new(this);
        SetModified();
    }

    /// <summary>
    /// This constructor is used for a loaded record. The given model is wrapped by reference, so
    /// Title edits go into that same object.
    /// </summary>
    internal EquipmentModel(Models.EquipmentModel model, bool isSystem, string longTitle,
        string reportTitle, EquipmentCapabilities capabilities, string comment, string serialNumberFormat,
        string serialNumberComment, IEnumerable<Models.StateRegisterNumber> stateRegisterNumbers, string stateRegisterTitle,
        byte calibrationInterval, bool isTemperatureSensor, bool isPressureSensor,
        bool isPressureDropSensor, bool isFlowSensor, bool isElectricMeter, bool isCurrentTransformer,
        bool isVoltageTransformer, SystemType supportedSystemTypes,
        Poll.CommunicationLink supportedCommLinks, Poll.GsmCallType supportedCallTypes,
        ControllerFeatures modemFeatures,
        DataInterfaceProperties deviceModel,
        byte dryContactCount, ICollection<Models.EquipmentModelAttributeValue> customAttributes, RallatroServer server)
        : base(model.Id, server)
    {
        _model = model;
        IsSystem = isSystem;
        _longTitle = longTitle;
        _reportTitle = reportTitle;
        _capabilities = capabilities;
        _comment = comment;
        _serialNumberFormat = serialNumberFormat;
        _serialNumberComment = serialNumberComment;
        // AddRange appends to the list created by the initializer. A null sequence throws
        // ArgumentNullException.
        this.StateRegisterNumbers.AddRange(stateRegisterNumbers);
        _stateRegisterTitle = stateRegisterTitle;
        _calibrationInterval = calibrationInterval;
        _supportedSystemTypes = supportedSystemTypes;
        _isTemperatureSensor = isTemperatureSensor;
        _isPressureSensor = isPressureSensor;
        _isFlowSensor = isFlowSensor;
        _isElectricMeter = isElectricMeter;
        _isCurrentTransformer = isCurrentTransformer;
        _isVoltageTransformer = isVoltageTransformer;
        _isPressureDropSensor = isPressureDropSensor;

        _modemFeatures = modemFeatures;
        _supportedCommLinks = supportedCommLinks;
        _supportedCallTypes = supportedCallTypes;
        _customAttributes = customAttributes;
        DataInterface = deviceModel;
        _dryContactCount = dryContactCount;
    }

    protected override async Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
    {
        // The permission check runs before anything is built or changed, so a refused save leaves
        // the modifications untouched.
        if (!Server.IsPermissionGranted(AccessRight.EditEquipmentModel))
        {
            throw new PermissionDeniedException("Редактирование моделей оборудования запрещено для текущего пользователя.");
        }

        // A fresh object is sent instead of _model so that the separately stored fields are
        // included. StateRegisterNumbers and _customAttributes go out as the same references.
        var modelToSave = new Models.EquipmentModel
        {
            Id = Id,
            Title = _model.Title,
            LongTitle = _longTitle,
            ReportTitle = _reportTitle,
            Capabilities = _capabilities,
            Comment = _comment,
            SerialNumberFormat = _serialNumberFormat,
            SerialNumberComment = _serialNumberComment,
            StateRegisterNumbers = StateRegisterNumbers,
            StateRegisterTypeTitle = _stateRegisterTitle,
            CalibrationInterval = _calibrationInterval,
            SupportedSystemTypes = _supportedSystemTypes,
            IsTemperatureSensor = _isTemperatureSensor,
            IsPressureSensor = _isPressureSensor,
            IsFlowSensor = _isFlowSensor,
            IsElectricMeter = _isElectricMeter,
            IsCurrentTransformer = _isCurrentTransformer,
            IsVoltageTransformer = _isVoltageTransformer,
            IsPressureDropSensor = _isPressureDropSensor,
            CustomAttributeValues = _customAttributes,
            UseUniversalModbusDriver = _model.UseUniversalModbusDriver
        };

        // Корректируем диапазоны измерений датчиков в соответствии с векторами измерений модели
        foreach (var modification in Modifications)
        {
            // The modification setters mark a modification modified even when they write the same
            // zero. So if any of these flags is off and a modification exists, the check below
            // becomes true and the whole list is sent.
            if (!_isTemperatureSensor)
            {
                modification.TempSensorMin = 0;
                modification.TempSensorMax = 0;
            }

            if (!_isPressureSensor)
            {
                modification.PressSensorMin = 0;
                modification.PressSensorMax = 0;
            }

            if (!_isFlowSensor)
            {
                modification.FlowSensorMin = 0;
                modification.FlowSensorMax = 0;
                modification.NominalDiameter = 0;
            }

            // IsTransformer is true when either the current or the voltage flag is set. The ratio
            // is cleared only when both are off.
            if (!IsTransformer)
            {
                modification.TransformationRatio = 0;
            }

            if (!IsPressureDropSensor)
            {
                // This is a chained assignment: both bounds receive 0.
                modification.PressDropSensorMin = modification.PressDropSensorMax = 0;
            }
        }

        // Modifications are attached only when the collection or one of its items changed.
        // Otherwise modelToSave.Modifications is left unset.
        if (Modifications.IsModified)
        {
            // ProcessSaveResponseData relies on this order when it maps the returned ids back by
            // index.
            modelToSave.Modifications = Modifications.Select(x => x.BaseModel).ToList();
        }

        var client = new EquipmentModelsClient(Client);
        // IsNewRecord chooses between create and update. A null options passes a null Force.
        return await (IsNewRecord
            ? client.CreateAsync(modelToSave)
            : client.UpdateAsync(modelToSave.Id, options?.Force, modelToSave))
            .ConfigureAwait(false);
    }

    protected internal override void ProcessSaveResponseData(BaseSaveResponseParameters responseData)
    {
        // Эта операция выполняется только для новых записей
        if (!IsNewRecord)
            return;

        // The cast throws InvalidCastException if the response is of another type.
        var saveModelResponse = (SaveEquipmentModelResponseParameters)responseData;
        if (saveModelResponse.ModificationIds != null)
        {
            // Ids are matched by position: the i-th returned id goes to the i-th modification. The
            // collection must therefore keep the order it was sent in. Only items still without an
            // id receive one.
            for (int i = 0; i < saveModelResponse.ModificationIds.Length; i++)
            {
                if (Modifications[i].IsNewRecord)
                {
                    Modifications[i].SetIdentifier(saveModelResponse.ModificationIds[i]);
                }
            }
        }
    }

    protected override Task DeleteCore(bool force)
    {
        // Deleting follows the same permission rule as saving, and the check runs before the
        // delete request is made.
        if (!Server.IsPermissionGranted(AccessRight.EditEquipmentModel))
        {
            throw new PermissionDeniedException("Редактирование моделей оборудования запрещено для текущего пользователя.");
        }

        var modelsClient = new EquipmentModelsClient(Client);
        return modelsClient.DeleteAsync(Id);
    }

    /// <summary>
    /// A change to any modification, or to the collection itself, makes the whole model count as
    /// modified.
    /// </summary>
    public override bool IsModified => base.IsModified || Modifications.IsModified;

    /// <summary>
    /// Returns the interval for a state register number, falling back to CalibrationInterval.
    /// Example: the model interval is 24, and the list holds "AB-1" with 12 and "CD-2" with no
    /// interval. Then "ab-1" gives 12, "CD-2" gives 24, and "XY-9", null or "" give 24.
    /// </summary>
    public int GetCalibrationInterval(string stateRegisterNumber)
    {
        if (StateRegisterNumbers.Count == 0)
        {
            return CalibrationInterval;
        }

        if (string.IsNullOrEmpty(stateRegisterNumber))
        {
            return CalibrationInterval;
        }

        // The match ignores case using the current culture. If a number appears more than once,
        // the first entry in the list wins.
        var regNumber = StateRegisterNumbers.FirstOrDefault(x => string.Equals(x.Number, stateRegisterNumber, StringComparison.CurrentCultureIgnoreCase));
        if (regNumber?.CalibrationInterval != null)
        {
            return regNumber.CalibrationInterval.Value;
        }

        return CalibrationInterval;
    }

    /// <summary>
    /// This returns the same text as Title.
    /// </summary>
    public override string ToString() => _model.Title;
}
