using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Core.Hardware;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Core.Hardware;
using Rallatro.Http.Data;
using Rallatro.Http.Poll;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Poll;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Editable equipment record built on Models.Equipment. Setters check their input, write
    /// straight into the base model and mark the record modified. SaveInternal sends that model
    /// back to the server.
    /// </summary>
    public sealed class Equipment : EditableRecord, ICaching, IEquipment, IUniqueObject
    {
        public const int MaxSerialNumberLength = 32;
        public const int MaxSealNumberLength = 255;
        public const int MaxCommentLength = 1000;
        public const int MaxPasswordLength = 50;
        public const int MaxIdentifierLength = 32;
        public const int MaxNetworkAddressLength = 20;

        private Models.Equipment baseModel;
        private EquipmentModel model;
        private EquipmentModelModification modification;
        private EquipmentBindings bindings;
        private MeasurePointEquipmentUsage[] _equipmentUsage;

        public EquipmentModel Model
        {
            get { return model; }
            // Only a new record can take a model, and the model must come from the same server.
            // Setting it also creates or drops PollSettings and CommDevice so they match what the
            // model supports.
            set
            {
                EnsureNotDeleted();

                if (value == null)
                {
                    throw new ArgumentNullException(nameof(model));
                }

                if (value.Server != Server)
                {
                    throw new ArgumentException("Указанная модель оборудования принадлежит другому серверу.", nameof(value));
                }

                if (IsNewRecord == false)
                {
                    throw new NotSupportedException("Изменять модель оборудования запрещено. Создайте новый экземпляр оборудования.");
                }

                model = value;
                baseModel.EquipmentModelId = value.Id;

                // An existing PollSettings is kept, so settings already entered on a new record
                // survive switching to another model that also has a data interface.
                if (model.HasDataInterface)
                {
                    if (PollSettings == null)
                    {
                        PollSettings = new EquipmentPollSettings(this);
                    }
                }
                else
                {
                    PollSettings = null;
                }

                // CommDevice follows the same rule: it is kept if present, created if the model
                // needs it, and set to null otherwise.
                if (model.IsCommunicationDevice)
                {
                    if (CommDevice == null)
                    {
                        CommDevice = new EquipmentCommDevice(this);
                    }
                }
                else
                {
                    CommDevice = null;
                }

                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает серийный номер прибора учета.
        /// </summary>
        /// <exception cref="ArgumentNullException">Не указано значение.</exception>
        /// <exception cref="ArgumentException">Длина серийного номера превышает <see cref="MaxSerialNumberLength"/>.</exception>
        public string SerialNumber
        {
            get { return baseModel.SerialNumber; }
            set
            {
                EnsureNotDeleted();

                // Null throws ArgumentNullException on its own, so callers can tell it apart from
                // an empty or whitespace-only value, which goes through ThrowHelper.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                if (string.IsNullOrWhiteSpace(value))
                {
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
                }

                // The length is counted in UTF-16 chars, so 32 passes and 33 throws.
                if (value.Length > MaxSerialNumberLength)
                {
                    throw new ArgumentException($"Длина серийного номера не может превышать {MaxSerialNumberLength} символов.", nameof(value));
                }

                baseModel.SerialNumber = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает пломбу записи оборудования.
        /// </summary>
        /// <exception cref="ArgumentNullException">Не указано значение.</exception>
        public string SealNumber
        {
            get { return baseModel.SealNumber; }
            set
            {
                EnsureNotDeleted();

                // Null is rejected, but any length is stored here.
                baseModel.SealNumber = value ?? throw new ArgumentNullException(nameof(value));
                SetModified(nameof(SealNumber));
            }
        }

        /// <summary>
        /// Возвращает или задает комментарий записи оборудования.
        /// </summary>
        /// <exception cref="ArgumentNullException">Не указано значение.</exception>
        /// <exception cref="ArgumentException">Длина комментария превышает <see cref="MaxCommentLength"/>.</exception>
        public string Comment
        {
            get { return baseModel.Comment; }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Up to 1000 characters are accepted; an empty string is allowed.
                if (value.Length > MaxCommentLength)
                {
                    throw new ArgumentException($"Длина комментария не может превышать {MaxCommentLength} символов.", nameof(value));
                }

                baseModel.Comment = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает дату последней поверки.
        /// </summary>
        /// <value>
        /// Значение <see cref="DateTime"/>, определяющее дату последней поверки или <see langword="null"/>, если дата последней поверки не определена.
        /// </value>
        public DateTime? LastCalibrationDate
        {
            get { return baseModel.LastCalibrationDate; }
            set
            {
                EnsureNotDeleted();
                baseModel.LastCalibrationDate = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает дату следующей запланированной поверки.
        /// </summary>
        /// <value>
        /// Значение <see cref="DateTime"/>, определяющее дату следующей запланированной поверки или <see langword="null"/>, если дата запланированной поверки не определена.
        /// </value>
        public DateTime? ScheduledCalibrationDate
        {
            get { return baseModel.ScheduledCalibrationDate; }
            set
            {
                EnsureNotDeleted();
                baseModel.ScheduledCalibrationDate = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает организацию, которая проводила или будет проводить поверку.
        /// </summary>
        /// <value>
        /// Имя организации или название лаборатории, проводившей/проводящей поверку.
        /// </value>
        public string CalibrationOrganization
        {
            // The getter never returns null: a stored null reads back as an empty string.
            get { return baseModel.CalibrationOrganization ?? string.Empty; }
            set
            {
                baseModel.CalibrationOrganization = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает результат последней поверки.
        /// </summary>
        /// <value>
        /// Результат последней поверки или <see langword="null"/>, если результат последней поверки не определен.
        /// </value>
        public byte? CalibrationResult
        {
            get { return baseModel.CalibrationResult; }
            set
            {
                baseModel.CalibrationResult = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает номер свидетельства о последней поверке.
        /// </summary>
        /// <value>
        /// Номер свидетельства о последней поверке или <see langword="null"/>, если номер свидетельства о последней поверке не определен.
        /// </value>
        public string CalibrationResultId
        {
            get { return baseModel.CalibrationResultId; }
            set
            {
                baseModel.CalibrationResultId = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает дату последней синхронизации времени поверки.
        /// </summary>
        /// <value>
        /// Значение <see cref="DateTime"/>, определяющее дату последней синхронизации времени поверки или <see langword="null"/>, если синхронизация времени поверки не проводилась.
        /// </value>
        public DateTime? CalibrationSyncDate
        {
            get { return baseModel.CalibrationSyncDate; }
            set
            {
                baseModel.CalibrationSyncDate = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает значение, определяющее, требуется ли синхронизация времени при последнем проведении поверки.
        /// </summary>
        /// <value>
        /// <see langword="true"/>, если для данного прибора синхронизация времени не требуется, в противном случае <see langword="false"/>.
        /// </value>
        public bool NoSyncCalibration
        {
            get { return baseModel.NoSyncCalibration; }
            set
            {
                baseModel.NoSyncCalibration = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает значение, определяющее, требуется ли уведомлять о контроле метрологических характеристик прибора для данной записи.
        /// </summary>
        /// <value>
        /// <see langword="true"/>, если уведомлять о поверке данного прибора не требуется, в противном случае <see langword="false"/>.
        /// </value>
        public bool IgnoreCalibrationNotification
        {
            get { return baseModel.IgnoreCalibrationNotification; }
            set
            {
                baseModel.IgnoreCalibrationNotification = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает значение исполнения (модификации) прибора учета.
        /// </summary>
        public EquipmentModelModification Modification
        {
            get { return modification; }
            set
            {
                EnsureNotDeleted();
                modification = value;
                // Null clears the stored modification id. On save the id is rewritten only for
                // gauges.
                baseModel.EquipmentModificationId = value?.Id;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает номер в ФИФ (Федеральном информационном фонде).
        /// </summary>
        /// <value>
        /// Номер прибора учета в ФИФ (Федеральном информационном фонде) или <see langword="null"/>, если номер в ФИФ не задан.
        /// </value>
        public string StateRegisterNumber
        {
            get { return baseModel.StateRegisterNumber; }
            set
            {
                baseModel.StateRegisterNumber = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает пароль первого уровня модема/счетчика.
        /// </summary>
        /// <value>
        /// Пароль первого уровня или <see langword="null"/>, если пароль первого уровня не задан.
        /// </value>
        /// <exception cref="ArgumentNullException">Не указано значение.</exception>
        /// <exception cref="ArgumentException">Длина пароля превышает <see cref="MaxPasswordLength"/>.</exception>
        public string Password
        {
            get { return baseModel.Password; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // An empty string passes, but null throws.
                if (value.Length > MaxPasswordLength)
                {
                    throw new ArgumentException($"Длина пароля не может превышать {MaxPasswordLength} символов.", nameof(value));
                }

                baseModel.Password = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает пароль второго уровня модема/счетчика.
        /// </summary>
        /// <value>
        /// Пароль второго уровня или <see langword="null"/>, если пароль второго уровня не задан.
        /// </value>
        /// <exception cref="ArgumentNullException">Не указано значение.</exception>
        /// <exception cref="ArgumentException">Длина пароля превышает <see cref="MaxPasswordLength"/>.</exception>
        public string SecondLevelPassword
        {
            get { return baseModel.SecondLevelPassword; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (value.Length > MaxPasswordLength)
                {
                    throw new ArgumentException($"Длина пароля 2-го уровня не может превышать {MaxPasswordLength} символов.", nameof(value));
                }

                baseModel.SecondLevelPassword = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает сетевой адрес модема/счетчика.
        /// </summary>
        /// <value>
        /// Сетевой адрес модема/счетчика или <see langword="null"/>, если сетевой адрес не задан.
        /// </value>
        /// <exception cref="ArgumentNullException">Не указано значение.</exception>
        /// <exception cref="ArgumentException">Длина сетевого адреса превышает <see cref="MaxNetworkAddressLength"/>.</exception>
        public string NetworkAddress
        {
            get { return baseModel.NetworkAddress; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (value.Length > MaxNetworkAddressLength)
                {
                    throw new ArgumentException($"Длина сетевого адреса не может превышать {MaxNetworkAddressLength} символов.", nameof(value));
                }

                baseModel.NetworkAddress = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает значение, определяющее, является ли данное устройство общим.
        /// </summary>
        /// <value>
        /// <see langword="true"/>, если данное устройство является общим, в противном случае <see langword="false"/>.
        /// </value>
        public bool IsShared
        {
            get { return baseModel.IsShared; }
            set
            {
                baseModel.IsShared = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает параметры опроса оборудования.
        /// </summary>
        public EquipmentPollSettings PollSettings { get; internal set; }

        /// <summary>
        /// Возвращает последние записанные параметры опроса.
        /// </summary>
        public EquipmentReadParameters LastReadParameters { get; internal set; }

        public EquipmentCommDevice CommDevice { get; internal set; }

        public EquipmentData Data { get; private set; }

        IEquipmentData IEquipment.Data => Data;

        /// <summary>
        /// A new record starts with an empty collection. Loaded records get their nodes through
        /// RefreshAsync or __SetNodesInternal.
        /// </summary>
        public ReadOnlyCollection<Node> Nodes { get; internal set; }

        public EquipmentBindings Bindings
        {
            get { return bindings; }
            internal set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                bindings = value;
                // Marks bindings as loaded, so the parameterless RefreshAsync asks for them again.
                AvailableInfo |= EquipmentInfo.Bindings;
            }
        }

        /// <summary>
        /// Keyed by contact number. Its contents are sent on save only for models with dry
        /// contacts.
        /// </summary>
        public Dictionary<int, Hardware.SignalDescription> SignalDescriptions { get; } = new Dictionary<int, Hardware.SignalDescription>();

        /// <summary>
        /// The base model must exist before Model is assigned, because the Model setter writes
        /// EquipmentModelId into it. The setter only runs on a new record, which a record built
        /// without an id is expected to be.
        /// </summary>
        internal Equipment(EquipmentModel model, string serialNumber, RallatroServer server)
            : base(server)
        {
            baseModel = new Models.Equipment();
            Model = model;
            SerialNumber = serialNumber;
            Nodes = new ReadOnlyCollection<Node>(new Node[] { });
            // Data is created last, after model and serial number are in place.
            Data = new EquipmentData(this);
        }

        /// <summary>
        /// Builds an instance from loaded server data. The fields are assigned directly because the
        /// Model setter would throw for an existing record, and validation and SetModified are not
        /// wanted here.
        /// </summary>
        internal Equipment(Models.Equipment baseModel, EquipmentModel model, RallatroServer server)
            : base(baseModel.Id, server)
        {
            this.baseModel = baseModel;
            this.model = model;
            // If the stored modification id is not found among the model's modifications, it is
            // cleared. The next save then sends the record without that id.
            if (this.baseModel.EquipmentModificationId != null)
            {
                modification = this.model.Modifications.FirstOrDefault(m => m.Id == this.baseModel.EquipmentModificationId);
                if (modification == null)
                {
                    this.baseModel.EquipmentModificationId = null;
                }
            }
            if (baseModel.SignalDescriptions != null)
            {
                foreach (var sd in baseModel.SignalDescriptions)
                {
                    // A repeated contact number makes Dictionary.Add throw ArgumentException, and
                    // the instance is not built.
                    SignalDescriptions.Add(sd.ContactNumber, new Hardware.SignalDescription(sd.Title) { Description = sd.Description });
                }
            }
            Data = new EquipmentData(this);
        }

        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // Force is true only when options is given and its Force flag is set; null options
            // mean a normal save.
            return SaveInternal(null, options?.Force == true);
        }

        # region Interoperation with legacy API

        /// <summary>
        /// Creates the record on the server already attached to the given node. It cannot be used
        /// once the record exists.
        /// </summary>
        public async Task SaveNewRecordAndAddToNodeAsync(int nodeId)
        {
            if (IsNewRecord == false)
            {
                throw new NotSupportedException("Этот метод может быть вызван только для вновь создаваемой записи.");
            }

            var result = await SaveInternal(nodeId, false);
            DefaultSaveHandler(result);
        }

        /// <summary>
        /// The local node's equipment list is updated only after the save succeeds. If the save
        /// throws, the node is left untouched.
        /// </summary>
        public async Task SaveNewRecordAndAddToNodeAsync(Node node)
        {
            await SaveNewRecordAndAddToNodeAsync(node.Id).ConfigureAwait(false);
            node.Equipment.AddInternal(this);
        }

        #region Private
        /// <summary>
        /// Copies the current state into the base model and sends it. Each block below runs only
        /// for a capability the model has. Fields for capabilities the model lacks keep whatever
        /// value the base model already holds.
        /// </summary>
        private Task<BaseSaveResponseParameters> SaveInternal(int? nodeId, bool force)
        {
            if (IsNewRecord == false)
            {
                // An update must carry the id the record was loaded or created with.
                baseModel.Id = Id;
            }

            baseModel.EquipmentModelId = model.Id;
            baseModel.IsShared = IsShared;

            if (model.IsGauge && modification != null)
            {
                baseModel.EquipmentModificationId = modification.Id;
            }

            if (model.HasDataInterface)
            {
                baseModel.Password = Password;
                baseModel.SecondLevelPassword = SecondLevelPassword;
                baseModel.NetworkAddress = NetworkAddress;
            }

            if (model.HasDriverInterface)
            {
                // A new poll settings object is built on every save from the current values, so
                // nothing from the previously loaded server object is sent.
                baseModel.PollSettings = new Models.EquipmentPollSettings { ResponseDelay = PollSettings.ResponseDelay };
                if (PollSettings.Adapter != null)
                {
                    baseModel.PollSettings.AdapterId = PollSettings.Adapter.Id;
                    // An adapter address is sent only if the chosen adapter needs one; otherwise
                    // it is left unset.
                    if (PollSettings.Adapter.IsAddressRequired)
                    {
                        baseModel.PollSettings.AdapterAddress = PollSettings.AdapterAddress;
                    }
                }

                if (PollSettings.Protocol != null)
                {
                    baseModel.PollSettings.ProtocolId = PollSettings.Protocol.Id;
                }
            }

            if (model.IsCommunicationDevice)
            {
                baseModel.Modem = new Models.EquipmentModem();
                // The identifier is sent only for models with GSM or NB-IoT links. For other links
                // a fresh modem object goes out with no identifier.
                if (model.SupportedCommLinks.HasFlag(CommunicationLink.Gsm) || model.SupportedCommLinks.HasFlag(CommunicationLink.NBIoT))
                {
                    baseModel.Modem.Identifier = CommDevice.Identifier;
                }

                // The poll port is sent only when the model needs one and a port is chosen.
                if (model.RequiresPollPort)
                {
                    if (CommDevice.GprsPollPortId.HasValue)
                    {
                        baseModel.Modem.PollPortId = CommDevice.GprsPollPortId;
                    }
                }

                baseModel.Modem.EnableKeepAlive = CommDevice.EnableKeepAlive;
            }

            // With zero dry contacts the base model's signal descriptions are not rebuilt, so the
            // loaded value is sent back unchanged.
            if (model.DryContactCount > 0)
            {
                baseModel.SignalDescriptions = SignalDescriptions.Select(
                                                                            x =>
                                                                                new Models.SignalDescription(x.Key, x.Value.Title)
                                                                                {
                                                                                    Description = x.Value.Description
                                                                                }
                                                                        ).ToArray();
            }

            var eqClient = new EquipmentClient(Client);
            // A new record is created under nodeId, which is null when saved through SaveCore. An
            // existing record is updated by Id, with force passed through.
            return IsNewRecord ? eqClient.CreateEquipmentAsync(nodeId, baseModel) : eqClient.UpdateEquipmentAsync(Id, force, baseModel);
        }
        #endregion

        #endregion

        protected override Task DeleteCore(bool force)
        {
            return Client.DeleteEquipment(Id, force);
        }

        /// <summary>
        /// Changes held only in poll settings or the comm device also count as a modification of
        /// the record.
        /// </summary>
        public override bool IsModified => base.IsModified || (PollSettings?.IsModified == true) || (CommDevice?.IsModified == true);

        /// <summary>
        /// Flags of the information loaded by the last successful refresh. It starts with no flags.
        /// </summary>
        public EquipmentInfo AvailableInfo { get; private set; }

        /// <summary>
        /// Обновляет экземпляр, выполняя повторный запрос информации с сервера.
        /// </summary>
        /// <param name="info">Набор флагов информации об устройстве, который необходимо обновить.</param>
        public void Refresh(EquipmentInfo info)
        {
            // Blocks the calling thread until the async refresh has finished.
            RefreshAsync(info).GetAwaiter().GetResult();
        }

        public Task RefreshAsync()
        {
            // Requests the same set of information that the last refresh loaded.
            return RefreshAsync(AvailableInfo);

        }

        /// <summary>
        /// Асинхронно обновляет экземпляр, выполняя повторный запрос информации с сервера.
        /// </summary>
        /// <param name="info">Набор флагов информации об устройстве, который необходимо обновить.</param>
        public async Task RefreshAsync(EquipmentInfo info)
        {
            // Needs a record that exists on the server and has not been deleted. A fresh instance
            // is fetched and its state copied in. Model is not replaced.
            EnsureNotDeleted();
            EnsureCreated();

            Equipment nEq = await Server.Equipment.GetByIdAsync(Id, info).ConfigureAwait(false);

            baseModel = nEq.baseModel;
            modification = nEq.modification;
            PollSettings = nEq.PollSettings;
            CommDevice = nEq.CommDevice;
            // The dictionary is get-only, so it is cleared and refilled. Anyone holding a
            // reference keeps seeing the current contents.
            SignalDescriptions.Clear();
            foreach (var sd in nEq.SignalDescriptions)
            {
                SignalDescriptions.Add(sd.Key, sd.Value);
            }
            LastReadParameters = nEq.LastReadParameters;
            Nodes = nEq.Nodes;
            // This check runs after the other fields were already copied. If it throws, the
            // instance is partly refreshed and AvailableInfo keeps its old value.
            if (info.HasFlag(EquipmentInfo.Bindings))
            {
                if (Model.HasDriverInterface == false)
                {
                    throw new InvalidOperationException("Привязки можно запросить только для устройств с интерфейсом опроса.");
                }

                Bindings = nEq.Bindings;
            }

            // Set only at the end, once the whole refresh has succeeded.
            AvailableInfo = info;
        }

        public override string ToString()
        {
            // For example, a model titled "X" with serial 123 gives "X #123".
            return $"{Model.Title} #{SerialNumber}";
        }

        /// <summary>
        /// Возвращает все связанные точки учета.
        /// </summary>
        /// <returns> Связанные точки учета.</returns>
        public MeasurePoint[] GetRelatedMeasurePoints()
        {
            return GetRelatedMeasurePoints(MeasurePointInfoFlags.None);
        }

        /// <summary>
        /// Возвращает все связанные точки учета, включая нагрузку на каналы учета.
        /// </summary>
        /// <param name="measurePointInfo">Флаги включения дополнительной информации об точках учета.</param>
        /// <returns> Связанные точки учета.</returns>
        public MeasurePoint[] GetRelatedMeasurePoints(MeasurePointInfoFlags measurePointInfo)
        {
            return GetRelatedMeasurePointsAsync(measurePointInfo).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Асинхронно возвращает все связанные точки учета.
        /// </summary>
        /// <returns> Связанные точки учета.</returns>
        public Task<MeasurePoint[]> GetRelatedMeasurePointsAsync()
        {
            return GetRelatedMeasurePointsAsync(MeasurePointInfoFlags.None);
        }

        /// <summary>
        /// Асинхронно возвращает все связанные точки учета, включая нагрузку на каналы учета.
        /// </summary>
        /// <param name="measurePointFlags">Флаги включения дополнительной информации об точках учета.</param>
        /// <returns> Связанные точки учета.</returns>
        public async Task<MeasurePoint[]> GetRelatedMeasurePointsAsync(MeasurePointInfoFlags measurePointFlags)
        {
            // Only a request without flags is served from the cache. Any flag always fetches again
            // and overwrites the cache, so a later flagless call returns that richer result.
            if (_equipmentUsage == null || measurePointFlags != MeasurePointInfoFlags.None)
            {
                MeasurePointEquipmentUsage[] usage = await Server.MeasurePoints.GetEquipmentRelatedMeasurePoints(this, measurePointFlags).ConfigureAwait(false);
                _equipmentUsage = usage;
            }

            // The usage records are reduced to their measure points, one entry per record, in
            // server order.
            return _equipmentUsage.Select(x => x.MeasurePoint).ToArray();
        }

        async Task<IMeasurePoint[]> IEquipment.GetRelatedMeasurePointsAsync()
        {
            return await GetRelatedMeasurePointsAsync(MeasurePointInfoFlags.None);
        }

        async Task<IMeasurePoint[]> IEquipment.GetRelatedMeasurePointsAsync(MeasurePointInfoFlags measurePointFlags)
        {
            return await GetRelatedMeasurePointsAsync(measurePointFlags);
        }

        public async Task<Rallatro.Data.CounterReportingMonthTotals[]> GetTotalsAsync(DateTime start, DateTime end)
        {
            // Totals exist only for gauges that are flow, electric, transformer or pressure-drop
            // meters. Any other model throws before the server is called.
            if (Model.IsGauge == false || (Model.IsFlowSensor == false && Model.IsElectricMeter == false && Model.IsTransformer == false && Model.IsPressureDropSensor == false))
            {
                throw new RallatroException("Показания могут быть получены только для счетчика.");
            }

            var response = await Server.RestClient.GetCounterTotals(Id.ToId(), start, end).ConfigureAwait(false);
            var result = new List<Rallatro.Data.CounterReportingMonthTotals>();
            foreach (var month in response.Totals)
            {
                var monthTotals = new Rallatro.Data.CounterReportingMonthTotals();
                // A month missing its start or end totals is still added, with that side left
                // unset.
                if (month.StartTotals != null)
                {
                    monthTotals.StartTotals = ConvertToCounterTotalsRecord(month.StartTotals);
                }

                if (month.EndTotals != null)
                {
                    monthTotals.EndTotals = ConvertToCounterTotalsRecord(month.EndTotals);
                }
                result.Add(monthTotals);
            }

            return result.ToArray();
        }

        public async Task SetTotalsAsync(double value)
        {
            // A single-value meter sends 0 as the second value.
            await SetTotalsInternalAsync(value, 0);
        }

        public async Task SetTotalsAsync(double value1, double value2)
        {
            await SetTotalsInternalAsync(value1, value2);
        }

        private async Task SetTotalsInternalAsync(double value1, double value2)
        {
            // Checks run in this order: meter type, then manual-input permission, then the values.
            // A wrong type is reported even for a user without the permission.
            if (Model.IsGauge == false || (Model.IsFlowSensor == false && Model.IsElectricMeter == false && Model.IsTransformer == false && Model.IsPressureDropSensor == false))
            {
                throw new RallatroException("Показания могут быть введены только для счетчика.");
            }

            if (Server.IsPermissionGranted(AccessRight.ManualInputCounterTotals) == false)
            {
                throw new PermissionDeniedException("Ручной ввод показаний запрещен для текущего пользователя.");
            }

            // Negative readings are rejected; zero is accepted.
            if (value1 < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value1), "Показание счетчика не может быть отрицательным.");
            }

            if (value2 < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value2), "Показание счетчика не может быть отрицательным.");
            }

            var setParams = new SetCounterTotalsRequestParameters { Value1 = value1, Value2 = value2 };
            await Server.RestClient.SetCounterTotals(Id.ToId(), setParams).ConfigureAwait(false);
        }

        private static CounterTotalsRecord ConvertToCounterTotalsRecord(CounterTotalsRecordObject record)
        {
            // The date is passed to the constructor and also assigned to Date.
            return new CounterTotalsRecord(record.Date)
            {
                Date = record.Date,
                Value1 = record.Value1,
                Value2 = record.Value2,
                IsTrustedValue = record.IsTrustedValue
            };
        }

        #region Absolete

        [Obsolete]
        public void __SetNodesInternal(IList<Node> nodes)
        {
            // ReadOnlyCollection wraps the list without copying it, so later changes to that list
            // show through Nodes.
            Nodes = new ReadOnlyCollection<Node>(nodes);
        }

        #endregion

        #region ICaching

        /// <summary>
        /// Only the measure point usage cache is dropped. The next flagless
        /// GetRelatedMeasurePointsAsync fetches again.
        /// </summary>
        public void ClearCache()
        {
            _equipmentUsage = null;
        }

        #endregion
    }

}
