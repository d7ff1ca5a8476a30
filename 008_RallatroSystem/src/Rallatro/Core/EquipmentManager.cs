/*
 * Builds client-side equipment, equipment model, GPRS modem and poll statistics objects from
 * server responses, and forwards server notifications about equipment as .NET events. Each query
 * method sends a request through a client object wrapped around the shared Client, then hands the
 * raw models to the Create* mappers. Those mappers resolve related data (model, nodes, measure
 * points, driver cells, adapters, protocols, ports) through id dictionaries, and a missing key
 * throws. The equipment model list is kept in _equipmentModelCache between calls until ClearCache
 * resets it. SubscribeEvents must run before DeviceTimeDifference can fire, and UnsubscribeEvents
 * undoes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Core.Hardware;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Core.Hardware;
using Rallatro.Interop;
using Rallatro.Interop.Core.Hardware;
using Rallatro.Models;
using Rallatro.Poll;
using Rallatro.Serialization.Extensions;
using Newtonsoft.Json;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет менеджер оборудования.
    /// </summary>
    public sealed class EquipmentManager : ServerObject, IEquipmentManager, ICaching
    {
        #region Members

        /// <summary>
        /// Кэш моделей оборудования.
        /// </summary>
        private ICollection<Rallatro.Models.EquipmentModel> _equipmentModelCache;

        /// <summary>
        /// Wraps the server's change notifications for EntityType.Device and converts each one
        /// through OnEquipmentChanged. The EquipmentRecordChanged add and remove accessors forward
        /// to it.
        /// </summary>
        private EntityChangedEventHandler<EquipmentChangedEventArgs> equipmentChanged;
        /// <summary>
        /// Registration returned by SubscribeEvents for the time-difference notification. It stays
        /// null until SubscribeEvents runs, which lets UnsubscribeEvents skip the removal.
        /// </summary>
        private NotificationEntry _notification;

        #endregion Members

        /// <summary>
        /// Событие возникает, когда сервер сообщает о рассчитанной разнице времени устройства.
        /// </summary>
        public event EventHandler<DeviceTimeDifferenceEventArgs> DeviceTimeDifference;

        #region Access

        /// <summary>
        /// Получает значение, указывающее, разрешено ли редактирование оборудования.
        /// </summary>
        public bool IsEditAllowed => Server.IsPermissionGranted(AccessRight.EditEquipment);

        /// <summary>
        /// Получает значение, указывающее, разрешено ли удаление оборудования.
        /// </summary>
        public bool IsDeleteAllowed => Server.IsPermissionGranted(AccessRight.DeleteEquipment);

        /// <summary>
        /// Same pattern as the two properties above, but checked against the right to edit
        /// equipment models rather than equipment.
        /// </summary>
        public bool IsModelEditAllowed => Server.IsPermissionGranted(AccessRight.EditEquipmentModel);

        #endregion Access

        /// <summary>
        /// Возвращает API клиент для работы с оборудованием (<see cref="EquipmentClient" />).
        /// </summary>
        /// <returns></returns>
        private EquipmentClient GetEquipmentClient()
        {
            // A new client is built around the shared Client on every call, so no client state
            // carries over between requests.
            return new EquipmentClient(Client);
        }

        /// <summary>
        /// Происходит, когда запись в объекте <see cref="Equipment"/> создается, изменяется, удаляется.
        /// </summary>
        public event EventHandler<EquipmentChangedEventArgs> EquipmentRecordChanged
        {
            // Handlers are stored in the equipmentChanged wrapper, not in a compiler-generated
            // event field, so subscription goes through its server-side notification machinery.
            add { equipmentChanged.AddEventHandler(value); }
            remove { equipmentChanged.RemoveEventHandler(value); }
        }

        /// <summary>
        /// Converts a raw change notification into event arguments. For a deletion the equipment is
        /// null and only the operation and EntityId are passed on. Otherwise the equipment is
        /// rebuilt from two payloads: the entity itself and a JSON AdditionalData block that
        /// carries the model and the linked nodes.
        /// </summary>
        private EquipmentChangedEventArgs OnEquipmentChanged(EntityChangedNotifyParameters notifyData)
        {
            Equipment eq;
            // A deleted record has no state left to rebuild, so the AdditionalData payload is not
            // read in this case.
            if (notifyData.Operation == EntityOperationType.Deleted)
            {
                eq = null;
            }
            else
            {
                // AdditionalData has the same shape as a single-equipment response. Only its Model
                // and Nodes are used here, while the equipment fields come from notifyData.Entity.
                var obj = JsonConvert.DeserializeObject<GetEquipmentResponseParameters>(notifyData.AdditionalData);
                eq = CreateEquipmentInstanceFromInteropObject(notifyData.Entity.Deserialize<Models.Equipment>(), obj.Model);
                // Nodes are converted through Server.Nodes so they match node objects built
                // elsewhere. The collection is read-only and cannot be changed by handlers.
                eq.Nodes = new ReadOnlyCollection<Node>(obj.Nodes.Select(n => Server.Nodes.CreateNodeFromInteropObject(n)).ToArray());
            }
            return new EquipmentChangedEventArgs(notifyData.Operation, notifyData.EntityId, eq);
        }

        /// <summary>
        /// The constructor is internal, so instances are created by RallatroServer and share its
        /// server connection.
        /// </summary>
        internal EquipmentManager(RallatroServer server) : base(server)
        {
            // Passes this manager as the event source and OnEquipmentChanged as the converter, so
            // handlers receive ready-made Equipment objects instead of raw payloads.
            equipmentChanged = new EntityChangedEventHandler<EquipmentChangedEventArgs>(server, EntityType.Device, OnEquipmentChanged, this);
        }

        /// <inheritdoc />
        public void SubscribeEvents()
        {
            // Registers DeviceTimeDifferenceNotify for the NotifyDeviceTimeDifference operation on
            // device entities and keeps the returned entry so it can be removed later.
            _notification = Server.AddNotification<NotifyTimeDifferenceParameters>(Operation.NotifyDeviceTimeDifference, EntityType.Device, -1, DeviceTimeDifferenceNotify);
        }

        /// <inheritdoc />
        public void UnsubscribeEvents()
        {
            // The null check lets UnsubscribeEvents be called when SubscribeEvents never ran.
            if (_notification != null)
                Server.RemoveNotification(_notification);
        }

        /// <summary>
        /// Repackages the notification payload (equipment id, measure point ids, time difference)
        /// into event arguments. The null-conditional invoke means nothing happens when no handler
        /// is attached.
        /// </summary>
        private void DeviceTimeDifferenceNotify(NotifyTimeDifferenceParameters param)
        {
            DeviceTimeDifference?.Invoke(this, new DeviceTimeDifferenceEventArgs(param.EquipmentId, param.MeasurePointIds, param.TimeDifference));
        }

        /// <summary>
        /// Создает и возвращает локальный экземпляр оборудования с указанной моделью СИ.
        /// </summary>
        /// <param name="model">Модель СИ.</param>
        /// <param name="serialNumber">Серийный номер.</param>
        /// <returns></returns>
        public Equipment NewEquipment(EquipmentModel model, string serialNumber)
        {
            // Creates a local object only; no request is sent to the server here.
            return new Equipment(model, serialNumber, Server);
        }

        /// <summary>
        /// Возвращает объект <see cref="Equipment"/> по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор оборудования.</param>
        /// <returns>
        /// Объект <see cref="Equipment"/> с указанным идентификатором <b>id</b> 
        /// или <b>null</b>, если объект с указанным идентификатором не найден.
        /// </returns>
        public Equipment GetById(int id)
        {
            // Blocks the calling thread on the async call without loading bindings.
            // GetAwaiter().GetResult() rethrows the original exception rather than wrapping it in
            // an AggregateException.
            return GetByIdAsync(id, EquipmentInfo.None).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Возвращает оборудование по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор оборудования.</param>
        /// <returns>Task (<see cref="Equipment"/> - оборудование с указанным идентификатором или null, если оборудование не найдено).</returns>
        public Task<Equipment> GetByIdAsync(int id)
        {
            return GetByIdAsync(id, EquipmentInfo.None);
        }

        /// <summary>
        /// Explicit interface implementation that widens the result to IEquipment. It always loads
        /// without bindings.
        /// </summary>
        async Task<IEquipment> IEquipmentManager.GetByIdAsync(int id)
        {
            return await this.GetByIdAsync(id, EquipmentInfo.None);
        }

        /// <summary>
        /// Interface overload that passes the caller's info flags through unchanged.
        /// </summary>
        async Task<IEquipment> IEquipmentManager.GetByIdAsync(int id, EquipmentInfo info)
        {
            return await this.GetByIdAsync(id, info);
        }

        /// <summary>
        /// Возвращает оборудование по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор оборудования.</param>
        /// <param name="info">Значение, определяющее дополнительные данные, которые необходимо вернуть при запросе.</param>
        /// <returns>Task (<see cref="Equipment"/> - оборудование с указанным идентификатором или null, если оборудование не найдено).</returns>
        public async Task<Equipment> GetByIdAsync(int id, EquipmentInfo info)
        {
            // Bindings are requested from the server only when the Bindings flag is set, and
            // deleted equipment is excluded. ConfigureAwait(false) lets the continuation run
            // without the caller's synchronization context, which the blocking GetById wrapper
            // relies on.
            var eqResp = await GetEquipmentClient()
                .GetEquipmentAsync(id, info.HasFlag(EquipmentInfo.Bindings), /*deleted:*/ false)
                .ConfigureAwait(continueOnCapturedContext: false);
            var eq = CreateEquipmentInstanceFromInteropObject(eqResp.Equipment, eqResp.Model);
            eq.Nodes = new ReadOnlyCollection<Node>(eqResp.Nodes.Select(n => Server.Nodes.CreateNodeFromInteropObject(n)).ToArray());
            // Bindings are built only when both hold: the model has a driver interface and the
            // caller asked for them. In every other case eq.Bindings is left unassigned.
            if (eq.Model.HasDriverInterface && info.HasFlag(EquipmentInfo.Bindings))
            {
                // Servicing statuses are fetched in an extra request because each measure point is
                // built together with its status object.
                var servStatuses = await Server.ServicingStatus.GetListAsync().ConfigureAwait(false);
                Dictionary<int, MeasurePoint> mpDict = new Dictionary<int, MeasurePoint>();
                foreach (var mp in eqResp.MeasurePoints)
                {
                    // Indexes measure points by id so the binding loops below can look them up. A
                    // duplicate id throws ArgumentException, and a ServicingStatusId with no
                    // matching status makes First throw InvalidOperationException.
                    mpDict.Add(mp.Id,
                        Server.MeasurePoints.CreateMeasurePointFromInteropObject(
                            mp,
                            servStatuses.First(x => x.Id == mp.ServicingStatusId))
                    );
                }

                // Each of the three binding arrays is filled only when the driver declares the
                // matching DeviceFeature flag and stays null otherwise. For example, a driver with
                // only UseDeviceCell set yields null channels, a cell array and null addresses.
                DeviceChannel[] chBind = null;
                if (eq.Model.DataInterface.Driver.Features.HasFlag(DeviceFeature.UseDeviceChannel))
                {
                    chBind = new DeviceChannel[eqResp.ChannelBind.Length];
                    for (int i = 0; i < eqResp.ChannelBind.Length; i++)
                    {
                        // The mpDict indexer throws KeyNotFoundException if a binding names a
                        // measure point that is not in eqResp.MeasurePoints.
                        var mp = mpDict[eqResp.ChannelBind[i].MeasurePointId];
                        chBind[i] = new DeviceChannel(
                            eqResp.ChannelBind[i].HeatLeadIn,
                            eqResp.ChannelBind[i].ChannelNumber,
                            eqResp.ChannelBind[i].Pipe,
                            mp);
                    }
                }

                DeviceCell[] cellBind = null;
                if (eq.Model.DataInterface.Driver.Features.HasFlag(DeviceFeature.UseDeviceCell))
                {
                    cellBind = new DeviceCell[eqResp.CellBind.Length];
                    for (int i = 0; i < eqResp.CellBind.Length; i++)
                    {
                        // The cell id is cast to int and resolved against the driver's own cell
                        // list, so the binding holds the same Cell object that the model exposes.
                        var cell = eq.Model.DataInterface.Driver.GetCellById((int)eqResp.CellBind[i].CellId);
                        var mp = mpDict[eqResp.CellBind[i].MeasurePointId];
                        // A null UnitId is mapped to Unit.None. Any other value is cast straight
                        // to the Unit enum, so UnitId 3 becomes (Unit)3.
                        cellBind[i] = new DeviceCell(cell,
                        mp,
                        eqResp.CellBind[i].Parameter,
                        eqResp.CellBind[i].PulseRatio,
                        eqResp.CellBind[i].UnitId == null ? Unit.None : (Unit)eqResp.CellBind[i].UnitId);
                    }
                }

                DeviceAddress[] addressBind = null;
                if (eq.Model.DataInterface.Driver.Features.HasFlag(DeviceFeature.UseDeviceAddress))
                {
                    addressBind = new DeviceAddress[eqResp.AddressBind.Length];
                    for (int i = 0; i < eqResp.AddressBind.Length; i++)
                    {
                        var mp = mpDict[eqResp.AddressBind[i].MeasurePointId];
                        addressBind[i] = new DeviceAddress(
                            eqResp.AddressBind[i].Address,
                            mp,
                            eqResp.AddressBind[i].DeviceDataType,
                            eqResp.AddressBind[i].Parameter,
                            eqResp.AddressBind[i].Unit,
                            eqResp.AddressBind[i].ArchiveDepth);
                    }
                }

                // All three arrays are stored together, including the ones left null because their
                // feature is not supported.
                eq.Bindings = new EquipmentBindings(chBind, cellBind, addressBind);
            }
            return eq;
        }
        /// <summary>
        /// Возвращает массив объектов <see cref="Equipment"/> по указанному списку.
        /// </summary>
        public Equipment[] GetList()
        {
            // Blocks on the async version. With no id list, that version sends an empty id
            // sequence to the server.
            return GetListAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Запрашивает он сервера объекты <see cref="Equipment"/> по указанному списку.
        /// </summary>
        /// <returns>Task (Объекты <see cref="Equipment"/> с указанным идентификатором или null, если оборудование не найдено)</returns>
        public Task<Equipment[]> GetListAsync()
        {
            // A null list differs from an empty one in the overload below: null reaches the server
            // as an empty id sequence, while an empty list returns without a request.
            return GetListAsync(null);
        }

        /// <summary>
        /// Запрашивает он сервера объекты <see cref="Equipment"/> по указанному списку.
        /// </summary>
        /// <param name="idList">Коллекция идентификаторов оборудования.</param>
        /// <returns>Task (Объекты <see cref="Equipment"/> с соответствующими идентификаторами или null, если оборудование не найдено)</returns>
        public async Task<Equipment[]> GetListAsync(IEnumerable<int> idList)
        {
            // An explicitly empty list returns an empty array at once, without a network call.
            if(idList != null && !idList.Any())
                return new Equipment[0];
            
            var client = new EquipmentClient(Client);
            // Duplicate ids are removed before sending, so { 5, 5, 7 } is sent as { 5, 7 }. A null
            // list is sent as an empty sequence.
            var resp = await client.GetEquipmentListAsync(idList?.Distinct() ?? Enumerable.Empty<int>()).ConfigureAwait(continueOnCapturedContext: false);
            return CreateListFromResponse(resp);
        }

        private Task<ICollection<EquipmentView>> GetCommDevicesAsync()
        {
            // Returns the client's task directly, without awaiting it or setting ConfigureAwait.
            return new EquipmentClient(Client).GetCommEquipmentAsync();
        }

        /// <summary>
        /// Возвращает список оборудования, привязанного к указанной группе узлов учета.
        /// </summary>
        public async Task<Equipment[]> GetListByNodeGroupAsync(int nodeGroupId)
        {
            // The response has the same list shape as GetListAsync, so it goes through the same
            // mapper.
            var resp = await new EquipmentClient(Client).GetEquipmentListByNodeGroupIdAsync(nodeGroupId).ConfigureAwait(continueOnCapturedContext: false);
            return CreateListFromResponse(resp);
        }

        /// <summary>
        /// Возвращает список оборудования, привязанного к указанному узлу учета.
        /// </summary>
        public async Task<Equipment[]> GetListByNodeIdAsync(int nodeId)
        {
            // Same as the node-group variant, filtered on the server by a single node id.
            var resp = await new EquipmentClient(Client).GetEquipmentListByNodeIdAsync(nodeId).ConfigureAwait(continueOnCapturedContext: false);
            return CreateListFromResponse(resp);
        }

        /// <summary>
        /// Turns a list response into Equipment objects in three passes: index models and nodes by
        /// id, build each equipment, then attach nodes using the NodeEquipment link rows. The
        /// result keeps the order of response.List.
        /// </summary>
        public Equipment[] CreateListFromResponse(GetEquipmentListResponseParameters response)
        {
            // ToDictionary throws on a duplicate model id. The lookup in the loop below throws
            // KeyNotFoundException if an equipment names a model missing from ModelList.
            var modelDict = response.ModelList.ToDictionary(m => m.Id);
            Dictionary<int, Node> nodeDict = new Dictionary<int, Node>();
            foreach (var node in response.Nodes)
            {
                Node n = Server.Nodes.CreateNodeFromInteropObject(node);
                // Each node is converted once, so equipment sharing a node share the same Node
                // instance.
                nodeDict.Add(n.Id, n);
            }

            var result = new Equipment[response.List.Length];
            for (int i = 0; i < response.List.Length; i++)
            {
                result[i] = CreateEquipmentInstanceFromInteropObject(response.List[i], modelDict[response.List[i].EquipmentModelId]);
            }

            var eqNodeDict = new Dictionary<int, List<Node>>();
            // Groups node links by equipment. A link whose NodeId is not among response.Nodes is
            // skipped silently. Example: links (1,10), (1,11), (2,99) with nodes 10 and 11 give
            // equipment 1 nodes [10, 11] and equipment 2 none.
            foreach (var eqNode in response.NodeEquipment)
            {
                if (nodeDict.ContainsKey(eqNode.NodeId))
                {
                    List<Node> mpList;
                    if (!eqNodeDict.ContainsKey(eqNode.EquipmentId))
                    {
                        mpList = new List<Node>();
                        eqNodeDict[eqNode.EquipmentId] = mpList;
                    }
                    else
                    {
                        mpList = eqNodeDict[eqNode.EquipmentId];
                    }

                    mpList.Add(nodeDict[eqNode.NodeId]);
                }
            }

            // Every equipment ends up with a non-null Nodes collection. Equipment without links
            // gets an empty one.
            foreach (var eq in result)
            {
                if (eqNodeDict.ContainsKey(eq.Id))
                {
                    eq.Nodes = new ReadOnlyCollection<Node>(eqNodeDict[eq.Id]);
                }
                else
                {
                    eq.Nodes = new ReadOnlyCollection<Node>(new Node[0]);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Same as the array variant but keyed by equipment id. When no models are passed, the
        /// model list is downloaded once and cached in _equipmentModelCache until ClearCache sets
        /// it back to null. Duplicate equipment ids make ToDictionary throw.
        /// </summary>
        internal async Task<IDictionary<int, Equipment>> CreateEquipmentDictionaryFromInteropObjectsArray(Rallatro.Models.Equipment[] equipmentList, Rallatro.Models.EquipmentModel[] equipmentModels)
        {
            if (equipmentModels == null)
            {
                if (_equipmentModelCache == null)
                {
                    var respEquipmentModels = await new EquipmentModelsClient(Client).GetListAsync().ConfigureAwait(continueOnCapturedContext: false);
                    _equipmentModelCache = respEquipmentModels;
                }
                // The cache is copied into an array, so the mapper works on a snapshot of the
                // cached collection.
                equipmentModels = _equipmentModelCache.ToArray();
            }
            return CreateEquipmentArrayFromInteropObjectsArray(equipmentList, equipmentModels).ToDictionary(x => x.Id);
        }

        /// <summary>
        /// Both arrays are required. Each equipment's EquipmentModelId must be present among the
        /// models, otherwise the dictionary lookup throws KeyNotFoundException. The output keeps
        /// input order and length.
        /// </summary>
        internal Equipment[] CreateEquipmentArrayFromInteropObjectsArray(Rallatro.Models.Equipment[] equipmentList, Rallatro.Models.EquipmentModel[] equipmentModels)
        {
            if (equipmentList == null)
            {
                throw new ArgumentNullException(nameof(equipmentList));
            }
            if (equipmentModels == null)
            {
                throw new ArgumentNullException(nameof(equipmentModels));
            }

            Dictionary<int, Rallatro.Models.EquipmentModel> modelDict = equipmentModels.ToDictionary(x => x.Id);
            Equipment[] result = new Equipment[equipmentList.Length];
            for (int i = 0; i < equipmentList.Length; i++)
            {
                result[i] = CreateEquipmentInstanceFromInteropObject(equipmentList[i], modelDict[equipmentList[i].EquipmentModelId]);
            }
            return result;
        }

        /// <summary>
        /// A separate EquipmentModel object is built for every equipment, even when several share
        /// the same model data. Poll settings are filled only for models with a driver interface,
        /// and comm-device data only for communication devices; a model may qualify for both, one
        /// or neither.
        /// </summary>
        internal Equipment CreateEquipmentInstanceFromInteropObject(Rallatro.Models.Equipment eq, Rallatro.Models.EquipmentModel modelObj)
        {
            EquipmentModel model = CreateEquipmentModelInstanceFromInteropObject(modelObj);
            Equipment eqObj = new Equipment(eq, model, Server);

            if (model.HasDriverInterface)
            {
                // ResponseDelay is copied from the raw poll settings. Adapter and protocol ids are
                // resolved to the driver's own objects, and a missing id leaves the property
                // unset.
                eqObj.PollSettings = new EquipmentPollSettings(eqObj)
                {
                    ResponseDelay = eq.PollSettings.ResponseDelay
                };
                if (eq.PollSettings.AdapterId.HasValue)
                {
                    eqObj.PollSettings.Adapter = model.DataInterface.Driver.GetAdapterById(eq.PollSettings.AdapterId.Value);
                }
                if (eq.PollSettings.ProtocolId.HasValue)
                {
                    eqObj.PollSettings.Protocol = model.DataInterface.Driver.GetProtocolById(eq.PollSettings.ProtocolId.Value);
                }
                eqObj.PollSettings.AdapterAddress = eq.PollSettings.AdapterAddress;
                if (eq.PollSettings.Connections != null)
                {
                    // Connections can contain nested communication devices, so
                    // CreatePollConnectionArray may call back into this method for them.
                    eqObj.PollSettings.Connections = CreatePollConnectionArray(eq.PollSettings.Connections).ToArray();
                }
                eqObj.LastReadParameters = new EquipmentReadParameters(eq.LastReadParameters);

                // Called after every poll-settings property has been assigned, so the values
                // loaded from the server are the state it is reset to.
                eqObj.PollSettings.SetUnmodified();
            }
            if (model.IsCommunicationDevice)
            {
                eqObj.CommDevice = new EquipmentCommDevice(eqObj)
                {
                    Identifier = eq.Modem.Identifier,
                    GprsPollPortId = eq.Modem.PollPortId,
                    Imei = eq.Modem.Imei,
                    IsOnline = eq.Modem.IsOnline,
                    EnableKeepAlive = eq.Modem.EnableKeepAlive,
                };
                // Same ordering as the poll settings: SetUnmodified runs only after all modem
                // fields are copied from eq.Modem.
                eqObj.CommDevice.SetUnmodified();
            }

            return eqObj;
        }

        /// <summary>
        /// Maps raw poll connections one to one, in input order. The list capacity is taken from
        /// Count() before the loop, which enumerates objArray twice.
        /// </summary>
        internal List<Rallatro.Poll.PollConnection> CreatePollConnectionArray(IEnumerable<Rallatro.Models.PollConnection> objArray)
        {
            if (objArray == null)
            {
                throw new ArgumentNullException(nameof(objArray));
            }

            List<Rallatro.Poll.PollConnection> result = new List<Rallatro.Poll.PollConnection>(objArray.Count());
            foreach (var connectionModel in objArray)
            {
                Rallatro.Poll.PollConnection item = new Rallatro.Poll.PollConnection(connectionModel, Server);
                if (connectionModel.CommDevice != null)
                {
                    // The communication device is built as full equipment from its own model,
                    // which may recurse into its poll connections.
                    item.CommDevice = CreateEquipmentInstanceFromInteropObject(connectionModel.CommDevice, connectionModel.CommDeviceModel);
                    if (connectionModel.CommDevicePortId != null)
                    {
                        // The port is looked up by id among the comm device model's ports, and the
                        // port settings among that port's Settings. FirstOrDefault leaves the
                        // property null when no id matches.
                        item.CommDevicePort = item.CommDevice.Model.CommDevicePorts.FirstOrDefault(p => p.Id == connectionModel.CommDevicePortId.Value);
                        if (connectionModel.CommDevicePortSettingsId != null)
                        {
                            item.CommDevicePortSettings = item.CommDevicePort.Settings.FirstOrDefault(s => s.Id == connectionModel.CommDevicePortSettingsId.Value);
                        }
                    }
                }
                result.Add(item);
            }
            return result;
        }

        public EquipmentModel NewEquipmentModel(string title)
        {
            // Creates a local model object only; no request is sent.
            return new EquipmentModel(title, Server);
        }

        public async Task<EquipmentModel> GetModelByIdAsync(int id)
        {
            // Ids of zero or below are rejected before any request. For example, id 0 throws
            // ArgumentException naming the id parameter.
            if (id <= 0)
            {
                throw new ArgumentException("Идентификатор модели оборудования задан неверно.", nameof(id));
            }
            var obj = await Client.GetEquipmentModelById(id).ConfigureAwait(continueOnCapturedContext: false);
            return CreateEquipmentModelInstanceFromInteropObject(obj);
        }

        /// <summary>
        /// Builds the client model in three steps: optional data-interface properties (null when
        /// em.DataInterface is null), the constructor taking the copied descriptive fields, then
        /// modifications and ports. Modifications must not be null, while a null Ports list just
        /// leaves CommDevicePorts unset.
        /// </summary>
        internal EquipmentModel CreateEquipmentModelInstanceFromInteropObject(Rallatro.Models.EquipmentModel em)
        {
            DataInterfaceProperties dp = null;
            if (em.DataInterface != null)
            {
                dp = CreateDeviceModelProperties(em.DataInterface);
            }
            EquipmentModel eqModel = new EquipmentModel(
                    em,
                    em.IsSystem,
                    em.LongTitle,
                    em.ReportTitle,
                    em.Capabilities,
                    em.Comment,
                    em.SerialNumberFormat,
                    em.SerialNumberComment,
                    em.StateRegisterNumbers,
                    em.StateRegisterTypeTitle,
                    em.CalibrationInterval,
                    em.IsTemperatureSensor,
                    em.IsPressureSensor,
                    em.IsPressureDropSensor,
                    em.IsFlowSensor,
                    em.IsElectricMeter,
                    em.IsCurrentTransformer,
                    em.IsVoltageTransformer,
                    em.SupportedSystemTypes,
                    em.SupportedCommLinks,
                    em.SupportedCallTypes,
                    em.ModemFeatures,
                    dp,
                    em.DryContactCount,
                    em.CustomAttributeValues,
                    Server);

            // Modifications are attached after construction because the collection needs a
            // reference to the finished model.
            eqModel.Modifications = CreateEquipmentModificationCollection(eqModel, em.Modifications);
            if (em.Ports != null)
            {
                eqModel.CommDevicePorts = this.CreateCommDevicePortsArray(em.Ports);
            }

            return eqModel;
        }
 
        /// <summary>
        /// Copies each port with its settings list into new objects, keeping the server's order.
        /// The result is read-only.
        /// </summary>
        private ReadOnlyCollection<CommDevicePort> CreateCommDevicePortsArray(IEnumerable<Rallatro.Models.EquipmentModelPort> objList)
        {
            List<CommDevicePort> result = new List<CommDevicePort>();
            foreach (var port in objList)
            {
                List<CommDevicePortSettings> commPortProperies = new List<CommDevicePortSettings>();
                foreach (var settings in port.Settings)
                {
                    commPortProperies.Add(new CommDevicePortSettings(
                        settings.Id,
                        settings.Title
                    ));
                }
                result.Add(new CommDevicePort(
                        port.Id,
                        port.Title,
                        commPortProperies
                    ));
            }
            return new ReadOnlyCollection<CommDevicePort>(result);
        }

        /// <summary>
        /// A null collection throws ArgumentNullException, and a null element throws
        /// InvalidOperationException whose message includes the model's string form.
        /// </summary>
        private EquipmentModelModificationCollection CreateEquipmentModificationCollection(EquipmentModel model, IEnumerable<Rallatro.Models.EquipmentModelModification> modifications)
        {
            if (modifications == null)
            {
                throw new ArgumentNullException(nameof(modifications));
            }

            List<EquipmentModelModification> result = new List<EquipmentModelModification>();
            foreach (var obj in modifications)
            {
                if (obj == null)
                {
                    throw new InvalidOperationException(string.Format("Ошибка при создании вариантов исполнения модели {0}. [{1} == null]", model, nameof(obj)));
                }
                result.Add(new EquipmentModelModification(
                        obj,
                        Server
                    ));
            }

            return new EquipmentModelModificationCollection(model, result);
        }

        /// <summary>
        /// Copies the raw data-interface fields into DataInterfaceProperties, renaming a few:
        /// NetworkAddressDefault becomes DefaultNetworkAddress and NetworkAddressRegEx becomes
        /// NetworkAddressFormat. Driver details are added only when obj.Driver is present.
        /// </summary>
        private DataInterfaceProperties CreateDeviceModelProperties(Rallatro.Models.EquipmentDataInterface obj)
        {
            DataInterfaceProperties result = new DataInterfaceProperties
            {
                PortSettings = obj.PortSettings,
                SupportedPortSpeeds = obj.SupportedPortSpeeds,
                SupportedFlowControls = obj.SupportedFlowControls,
                SupportedParity = obj.SupportedParity,
                SupportedStopBits = obj.SupportedStopBits,
                SupportedDataBits = obj.SupportedDataBits,
                DefaultPassword = obj.DefaultPassword,
                PasswordRegEx = obj.PasswordRegEx,
                PasswordComment = obj.PasswordComment,
                SecondLevelPasswordComment = obj.SecondLevelPasswordComment,
                MaxNetworkSize = obj.MaxNetworkSize,
                DefaultNetworkAddress = obj.NetworkAddressDefault,
                NetworkAddressUsage = obj.NetworkAddressUsage,
                NetworkAddressFormat = obj.NetworkAddressRegEx,
                NetworkAddressRangeMin = obj.NetworkAddressRangeMin,
                NetworkAddressRangeMax = obj.NetworkAddressRangeMax,
                NetworkAddressComment = obj.NetworkAddressComment,
                Features = obj.Features
            };
            // Without a driver, result.Driver stays null. Code elsewhere in this class reads
            // model.DataInterface.Driver only when model.HasDriverInterface is true.
            if (obj.Driver != null)
            {
                result.Driver = new DriverInterfaceProperties
                {
                    DriverName = obj.Driver.DriverName,
                    DriverStatus = obj.Driver.DriverStatus,
                    Features = obj.Driver.Features,
                    HeatSystemCount = obj.Driver.HeatSystemCount,
                    ChannelCount = obj.Driver.ChannelCount,
                    SupportedDataTypes = obj.Driver.SupportedDataTypes,
                    MinMemoryAddress = obj.Driver.MinMemoryAddress,
                    MaxMemoryAddress = obj.Driver.MaxMemoryAddress,
                };
                var cells = new List<Cell>();
                foreach (var cell in obj.Driver.Cells)
                {
                    cells.Add(new Cell(cell));
                }
                result.Driver.Cells = new ReadOnlyCollection<Cell>(cells);

                var adapters = new Adapter[obj.Driver.Adapters.Length];
                for (int i = 0; i < obj.Driver.Adapters.Length; i++)
                {
                    // The adapter id is cast straight to the AdapterModel enum.
                    adapters[i] = new Adapter((AdapterModel)obj.Driver.Adapters[i].Id, obj.Driver.Adapters[i].Title, obj.Driver.Adapters[i].IsAddressRequired, Server);
                }
                result.Driver.Adapters = new ReadOnlyCollection<Adapter>(adapters);

                var protocols = new List<Protocol>();
                foreach (var prot in obj.Driver.Protocols)
                {
                    protocols.Add(new Protocol(prot.Id, prot.Title, prot.Number, Server));
                }
                result.Driver.Protocols = new ReadOnlyCollection<Protocol>(protocols);

                var mapParams = new List<Rallatro.Data.DeviceConfigParam>();
                foreach (var mapParam in obj.Driver.ConfigParams)
                {
                    // A null GeneralParamType is turned into the enum's default value by
                    // GetValueOrDefault.
                    mapParams.Add(new Rallatro.Data.DeviceConfigParam(mapParam.Id, mapParam.Title, mapParam.Comment, mapParam.DataType, mapParam.GeneralParamType.GetValueOrDefault(), mapParam.HeatLeadInNum, mapParam.ChannelNum));
                }
                result.Driver.ConfigParams = new ReadOnlyCollection<Rallatro.Data.DeviceConfigParam>(mapParams);
            }
            return result;
        }
        /// <summary>
        /// Возвращает массив объектов <see cref="EquipmentModel"/>, представляющий все модели средств измерений сервера.
        /// </summary>
        public async Task<EquipmentModel[]> GetModelListAsync()
        {
            // Always asks the server for the model list. It neither reads nor fills
            // _equipmentModelCache.
            var respEquipmentModels = await new EquipmentModelsClient(Client).GetListAsync().ConfigureAwait(continueOnCapturedContext: false);
            return respEquipmentModels.Select(x => CreateEquipmentModelInstanceFromInteropObject(x)).ToArray();
        }

        public EquipmentModel[] GetModelList()
        {
            // Blocking wrapper over GetModelListAsync, with the same unwrapped-exception behavior
            // as GetById.
            return GetModelListAsync().GetAwaiter().GetResult();
        }

        [Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
        public Equipment[] __CreateEquipmentListInternal(Rallatro.Models.Equipment[] equipmentList, Rallatro.Models.EquipmentModel[] equipmentModels)
        {
            // Passes straight through to the internal mapper, with the same null and missing-model
            // rules.
            return this.CreateEquipmentArrayFromInteropObjectsArray(equipmentList, equipmentModels);
        }

        /* GPRS Controllers */

        /// <summary>
        /// Возвращает массив объектов <see cref="CommDeviceStatistics"/>, представляющих статистику по коммуникационным устройствам.
        /// </summary>
        public async Task<CommDeviceStatistics[]> GetCommDevicesStatisticsAsync()
        {
            // The two requests run one after the other, with no ConfigureAwait, so their
            // continuations run on the captured context.
            var equipmentList = await GetCommDevicesAsync();
            var modems = await new GprsModemsClient(Client).GetListAsync();
            return CreateCommDeviceStatisticsArray(equipmentList, modems);
        }

        /// <summary>
        /// Returns exactly one statistics entry per communication device, in input order. Modems
        /// are indexed by EquipmentId, and a duplicate EquipmentId makes ToDictionary throw.
        /// </summary>
        private CommDeviceStatistics[] CreateCommDeviceStatisticsArray(IEnumerable<EquipmentView> equipmentList, IEnumerable<GetControllerResponseParameters> modems)
        {
            var modemDict = modems.ToDictionary(x => x.EquipmentId);
            var result = new List<CommDeviceStatistics>();
            foreach (var item in equipmentList)
            {
                GprsModemSession session = null;
                GprsModemStatistics stats = null;
                string callInfo = string.Empty;

                // Session, statistics and call info are filled only when the model supports GPRS
                // and a modem record exists for that id. Otherwise they stay null, null and an
                // empty string.
                if (item.Model.SupportsGprs && modemDict.TryGetValue(item.Id, out var modemObj))
                {
                    callInfo = modemObj.CallInfo ?? String.Empty;
                    // A null LastGprsSession gives a null session, because the mapper below
                    // returns null for null input.
                    session              = CreateGprsControllerSessionFromInteropObject(modemObj.LastGprsSession);
                    if (modemObj.Statistics != null)
                    {
                        stats = CreateGprsControllerStatisticsFromInteropObject(modemObj.Statistics);
                    }
                }

                result.Add(
                    new CommDeviceStatistics(item, session, stats, callInfo)
                );
            }
            return result.ToArray();
        }

        /// <summary>
        /// Maps each raw session in order. A null element becomes a null entry rather than being
        /// dropped.
        /// </summary>
        internal static GprsModemSession[] CreateGprsControllerSessionArrayFromInteropObject(IEnumerable<Rallatro.Models.GprsModemSession> objArray)
        {
            return objArray.Select(x => CreateGprsControllerSessionFromInteropObject(x)).ToArray();
        }

        internal static GprsModemSession CreateGprsControllerSessionFromInteropObject(Rallatro.Models.GprsModemSession obj)
        {
            if (obj != null)
            {
                return new GprsModemSession(obj);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the eight counters (today, yesterday, this month, previous month; sessions and
        /// traffic for each) in that fixed order. The constructor arguments are positional, so
        /// reordering them would swap values.
        /// </summary>
        internal static GprsModemStatistics CreateGprsControllerStatisticsFromInteropObject(GprsControllerStatisticsObject obj)
        {
            return new GprsModemStatistics(
                    obj.TodaySessionCount,
                    obj.TodayGprsTraffic,
                    obj.YesterdaySessionCount,
                    obj.YesterdayGprsTraffic,
                    obj.ThisMonthSessionCount,
                    obj.ThisMonthGprsTraffic,
                    obj.PrevMonthSessionCount,
                    obj.PrevMonthGprsTraffic
                );
        }

        /* EquipmentPollStatistics */

        public async Task<EquipmentPollStatistics[]> GetPollStatisticsAsync()
        {
            // Loads the equipment view list and the poll statistics in two sequential requests,
            // then joins them on equipment id.
            var eqClient = new EquipmentClient(Client);
            var statClient = new EquipmentPollStatisticsClient(Client);

            var equipmentList = await eqClient.GetEquipmentViewAsync();
            var equipmentDict = equipmentList.ToDictionary(x => x.Id);

            var statObjList = await statClient.GetStatisticsAsync();
            var result = new List<EquipmentPollStatistics>();

            // Statistics whose EquipmentId is missing from the view list are dropped. The result
            // follows the order of statObjList, not of the equipment list.
            foreach (var statObj in statObjList)
            {
                if (equipmentDict.TryGetValue(statObj.EquipmentId, out var equipment))
                {
                    result.Add(new EquipmentPollStatistics(statObj, equipment));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Interface form of GetListAsync, returning the same objects typed as IEquipment.
        /// </summary>
        async Task<IEquipment[]> IEquipmentManager.GetListAsync()
        {
            return await this.GetListAsync();
        }

        public async Task<ModemTypeCollection> GetModemTypesAsync()
        {
            // The modem types route is built by hand and sent through the generic GET helper
            // instead of a dedicated client.
            ApiRouteBuilder builder = ApiRouteBuilder.CreateDefault("Core/ModemTypes");

            var objArray = await Client.GetAsync<Interop.ModemType[]>(builder.ToString()).ConfigureAwait(continueOnCapturedContext: false);
            Rallatro.Poll.ModemType[] resultArray = new Rallatro.Poll.ModemType[objArray.Length];
            for (int i = 0; i < objArray.Length; i++)
            {
                var obj = objArray[i];
                // Each raw modem type maps to exactly one result item, at the same index.
                resultArray[i] = new Rallatro.Poll.ModemType(obj.Model, obj.Title, obj.CommLinkType, obj.CommandList, obj.PortSettings);
            }
            return new ModemTypeCollection(resultArray);
        }

        /// <summary>
        /// Очищает кэшированные данные.
        /// </summary>
        public void ClearCache()
        {
            // The next call to CreateEquipmentDictionaryFromInteropObjectsArray without explicit
            // models downloads the model list again.
            _equipmentModelCache = null;
        }

        /// <summary>
        /// Получает сессии контроллера.
        /// </summary>
        /// <param name="equipmentId">Идентификатор контроллера.</param>
        /// <param name="startDate">Начальная дата.</param>
        /// <param name="endDate">Конечная дата.</param>
        /// <returns>Сессии контроллера.</returns>
        public async Task<GprsModemSession[]> GetGprsSessionsAsync(EntityIdentifier equipmentId, DateTime startDate, DateTime endDate)
        {
            // Check for invalid DateTime: #11000 
            if (!ArgumentsChecker.CheckSqlDateTime(startDate))
            {
                // Both dates are checked before any request is sent, so an invalid start date is
                // reported even when the end date is also invalid.
                ThrowHelper.ThrowInvalidDateTimeException(startDate, nameof(startDate));
            }
            if (!ArgumentsChecker.CheckSqlDateTime(endDate))
            {
                ThrowHelper.ThrowInvalidDateTimeException(endDate, nameof(endDate));
            }

            // Only the numeric Value of the identifier is sent. The raw sessions are then mapped
            // in order.
            var sessions = await new GprsModemsClient(Client).ProcessRequestGetGprsControllerSessionsAsync(equipmentId.Value, startDate, endDate);
            return CreateGprsControllerSessionArrayFromInteropObject(sessions);
        }

        public Task GprsDisconnectAsync(EntityIdentifier equipmentId)
        {
            // Returns the client's task without awaiting it, so failures surface when the caller
            // awaits.
            return new GprsModemsClient(Client).DisconnectModemAsync(equipmentId.Value);
        }

        public Task GprsCallAsync(EntityIdentifier equipmentId)
        {
            // Same pattern as GprsDisconnectAsync: only the identifier's Value is sent, and the
            // caller observes the result through the returned task.
            return new GprsModemsClient(Client).CallModemAsync(equipmentId.Value);
        }
    }
}
