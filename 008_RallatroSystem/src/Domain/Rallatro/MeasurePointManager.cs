/*
 * Loads measure points from the server client and turns the returned interop models into domain
 * objects: a RegularMeasurePoint or a CommunalMeasurePoint. MeasurePointInfoFlags decide which
 * optional parts are requested and attached, such as equipment, attributes, auto-poll tasks,
 * reports, customer and contract consumption. Every single-item and list query converges on a few
 * private builders: GetInternalAsync with CreateMeasurePointFromResponse, and
 * CreateListFromResponse. The synchronous members block on those async paths. Two events forward
 * server notifications. Entity changes reload the affected point under a one-slot semaphore, so
 * notifications are handled one at a time. Last-data changes register a server notification only
 * while at least one handler is attached.
 */
using System;using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Communal;
using Rallatro.Core;
using Rallatro.Core.MeasurePoints;
using Rallatro.Core.ServicingStatus;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Core;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Reports;
using Rallatro.Serialization.Extensions;
using Rallatro.Utils;

namespace Rallatro.Core
{
    public class MeasurePointManager : ServerObject, IMeasurePointManager
    {
        #region Notifications events
        /// <summary>
        /// Created in the constructor with OnMeasurePointChanged as its callback, so every change
        /// notification for EntityType.MeasurePoint is turned into event args by that method before
        /// subscribers see it.
        /// </summary>
        private EntityChangedEventHandler<MeasurePointChangedEventArgs> measurePointChanged;
        public event EventHandler<MeasurePointChangedEventArgs> MeasurePointChanged
        {
            add => measurePointChanged.AddEventHandler(value);
            remove => measurePointChanged.RemoveEventHandler(value);
        }

        /// <summary>
        /// Builds the args for one change notification. For any operation other than Deleted, it
        /// reloads the point with equipment, auto-poll and attributes, then attaches its room or
        /// node. The semaphore makes concurrent notifications load one after another rather than in
        /// parallel.
        /// </summary>
        private async Task<MeasurePointChangedEventArgs> OnMeasurePointChanged(EntityChangedNotifyParameters notifyData)
        {
            await _measurePointChangedSemaphore.WaitAsync();
            try
            {
                MeasurePoint measurePoint = null;
                // A deleted point can no longer be fetched, so its args carry only the operation
                // and id and a null MeasurePoint.
                if (notifyData.Operation != EntityOperationType.Deleted)
                {
                    measurePoint = await  GetByIdAsync(notifyData.EntityId, MeasurePointInfoFlags.Equipment | MeasurePointInfoFlags.AutoPoll | MeasurePointInfoFlags.Attributes);
                    if (measurePoint is Communal.CommunalMeasurePoint commMeasurePoint)
                    {
                        // Communal points get their Room resolved by RoomId with a separate
                        // request to the room manager.
                        commMeasurePoint.Room =await Server.Rooms.GetByIdAsync(commMeasurePoint.RoomId);
                    }
                    else if (measurePoint is RegularMeasurePoint regMeasurePoint)
                    {
                        // Regular points get their node loaded with customer, serviceman, service
                        // company and suppliers, and attached through SetNode.
                        var node = await Server.Nodes.GetByIdAsync(measurePoint.NodeId, NodeInfoFlags.Customer | NodeInfoFlags.Serviceman | NodeInfoFlags.ServiceCompany | NodeInfoFlags.Suppliers);
                        regMeasurePoint.SetNode(node);
                    }
                }
                return new MeasurePointChangedEventArgs(notifyData.Operation, notifyData.EntityId, measurePoint);
            }
            catch (ObjectDisposedException e) when (e.ObjectName == "System.Net.Http.HttpClient")
            {
                return null; //Ignore event
            }
            finally
            {
                // Released in finally so that a failed reload, including one that throws out of
                // this method, does not block every later notification.
                _measurePointChangedSemaphore.Release();
            }
        }
        /// <summary>
        /// Initial and maximum count of 1 make this a mutual-exclusion lock shared by all calls to
        /// OnMeasurePointChanged.
        /// </summary>
        private readonly SemaphoreSlim _measurePointChangedSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Plain delegate backing field. The custom accessors below keep the server-side
        /// subscription in step with whether it has any handlers.
        /// </summary>
        event EventHandler<MeasurePointLastDataChangedEventArgs> measurePointLastDataChanged;
        public event EventHandler<MeasurePointLastDataChangedEventArgs> MeasurePointLastDataChanged
        {
            add
            {
                try
                {
                    // Each add registers the callback with the server again, passing -1 as the
                    // entity id. Any exception from registration is swallowed, and the handler is
                    // attached anyway.
                    Server.AddNotification(Operation.NotifyMeasurePointLastDataChanged, EntityType.MeasurePoint, -1,
                        MeasurePointLastDataChangedCallback);
                }
                catch
                {
                }
                measurePointLastDataChanged += value;
            }
            remove
            {
                measurePointLastDataChanged -= value;
                // The server notification is removed only when the last handler has been detached.
                // Removal errors are swallowed as well.
                if (measurePointLastDataChanged == null)
                {
                    try
                    {
                        Server.RemoveNotification(MeasurePointLastDataChangedCallback);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Receives the serialized notification payload and deserializes it into
        /// MeasurePointLastData. It converts only the sections that are present, then raises the
        /// event synchronously on the calling thread.
        /// </summary>
        private void MeasurePointLastDataChangedCallback(string notifyData)
        {
            // Returns early when every handler has been removed between registration and delivery,
            // which skips the deserialization work.
            if (measurePointLastDataChanged == null)
                return;
            var lastData = notifyData.Deserialize<Models.Data.MeasurePointLastData>();

            Data.MeasurePointLastConsumptionRecord consumptionRecord = null;
            Data.MeasurePointLastTotalsRecord totalsRecord = null;

            // Consumption and totals are converted independently. A section missing from the
            // payload becomes a null record in the args rather than an empty one.
            if (lastData.Consumption != null)
                consumptionRecord = MeasurePointData.ConvertToMeasurePointLastConsumptionRecord(lastData);
            if (lastData.Totals != null)
                totalsRecord = MeasurePointData.ConvertToMeasurePointLastTotalsRecord(lastData);
            var args = new MeasurePointLastDataChangedEventArgs(lastData.MeasurePointId, consumptionRecord, totalsRecord,
                lastData.VoltageRatio, lastData.CurrentRatio);
            measurePointLastDataChanged.Invoke(this, args);
        }
        #endregion

        #region Permissions
        /// <summary>
        /// Asks the server on every read rather than caching, so the result follows permission
        /// changes during a session.
        /// </summary>
        public bool IsEditAllowed
        {
            get
            {
                return Server.IsPermissionGranted(AccessRight.EditMeasurePoint);
            }
        }

        public bool IsDeleteAllowed
        {
            get
            {
                
                return Server.IsPermissionGranted(AccessRight.DeleteMeasurePoint);
            }
        }
        #endregion

        internal MeasurePointManager(RallatroServer server) : base(server)
        {
            // Wires the change-event helper to this server and to OnMeasurePointChanged, so the
            // MeasurePointChanged accessors work from construction onward.
            measurePointChanged = new EntityChangedEventHandler<MeasurePointChangedEventArgs>(server, EntityType.MeasurePoint, this, OnMeasurePointChanged);
        }

        

        public MeasurePoint GetByNumber(int number)
        {
            // Blocks the calling thread until the async lookup completes, and rethrows its
            // exception directly rather than wrapped in an AggregateException.
            return GetByNumberAsync(number).GetAwaiter().GetResult();
        }

        public MeasurePoint GetByNumber(int number, MeasurePointInfoFlags flags)
        {
            return GetByNumberAsync(number, flags).GetAwaiter().GetResult();
        }


        public Task<MeasurePoint> GetByIdAsync(int id)
        {
            // Ids of zero or below are rejected before any request is sent. This overload throws
            // ArgumentException, while the flags overload uses ThrowHelper.
            if (id <= 0)
                throw new ArgumentException("Идентификатор точки учета задан неверно.", nameof(id));
            return GetInternalAsync(id, null, MeasurePointInfoFlags.None);
        }

        /// <summary>
        /// Explicit interface implementation that awaits the concrete result and returns it typed
        /// as IMeasurePoint.
        /// </summary>
        async Task<IMeasurePoint> IMeasurePointManager.GetByIdAsync(int id)
        {
            return await GetByIdAsync(id);
        }

        public Task<MeasurePoint> GetByIdAsync(int measurePointId, MeasurePointInfoFlags flags)
        {
            if (measurePointId <= 0)
                ThrowHelper.ThrowInvalidIdentifierException(nameof(measurePointId));
            return GetInternalAsync(measurePointId, null, flags);
        }

        async Task<IMeasurePoint> IMeasurePointManager.GetByIdAsync(int measurePointId, MeasurePointInfoFlags flags)
        {
            return await GetByIdAsync(measurePointId, flags);
        }

        public Task<MeasurePoint> GetByNumberAsync(int number)
        {
            // The number is not range-checked here, unlike the id overloads, and goes straight to
            // the by-number request.
            return GetInternalAsync(null, number, MeasurePointInfoFlags.None);
        }

        public Task<MeasurePoint> GetByNumberAsync(int number, MeasurePointInfoFlags flags)
        {
            return GetInternalAsync(null, number, flags);
        }

        /// <summary>
        /// Shared path for single-point lookups. The id wins when both are given, and neither given
        /// throws ArgumentException. After the main response is converted, a second request fills
        /// contract data when ContractConsumption is set.
        /// </summary>
        private async Task<MeasurePoint> GetInternalAsync(int? id, int? number, MeasurePointInfoFlags flags)
        {
            var parameters = CreateGetMeasurePointParameters(flags);
            Task<GetMeasurePointResponseParameters> task;
            if (id.HasValue)
                task = Client.GetMeasurePointById(id.Value.ToId(), parameters);
            else if (number.HasValue)
                task = Client.GetMeasurePointByNumber(number.Value.ToId(), parameters);
            else
                throw new ArgumentException("Должен быть задан идентификатор или номер точки учета.");
            // ConfigureAwait(false) lets the continuation run off the caller's context, which the
            // synchronous GetAwaiter().GetResult() wrappers rely on to avoid deadlocking a UI
            // thread.
            var response = await task.ConfigureAwait(false);
            MeasurePoint measurePoint = await CreateMeasurePointFromResponse(response, flags).ConfigureAwait(false);

            // ContractConsumption is not part of the main request parameters. It is fetched
            // through its own client using the id from the response, and yields two collections:
            // one for the contract values and one for the limit values.
            if (flags.HasFlag(MeasurePointInfoFlags.ContractConsumption))
            {
                var client = new ContractConsumptionClient(Client);
                var contractContainer = await client.GetMeasuerPointContractAsync(response.MeasurePoint.Id).ConfigureAwait(false);
                measurePoint.ContractConsumption = CreateContractConsumptionCollection(measurePoint, contractContainer.Contract);
                measurePoint.ConsumptionLimit = CreateContractConsumptionCollection(measurePoint, contractContainer.Limit);
            }
            return measurePoint;
        }

        /// <summary>
        /// Translates flags into request switches. Equipment turns on four switches: device, device
        /// binding, sensor and counter. EquipmentReduced turns on only the reduced device. For
        /// example, Equipment | Attributes sets GetDevice, GetDeviceBinding, GetSensor, GetCounter
        /// and GetAttributes to true and leaves the rest false.
        /// </summary>
        private static GetMeasurePointRequestParameters CreateGetMeasurePointParameters(MeasurePointInfoFlags flags)
        {
            return new GetMeasurePointRequestParameters
            {
                GetDevice = flags.HasFlag(MeasurePointInfoFlags.Equipment),
                GetDeviceReduced = flags.HasFlag(MeasurePointInfoFlags.EquipmentReduced),
                GetDeviceBinding = flags.HasFlag(MeasurePointInfoFlags.Equipment),
                GetSensor = flags.HasFlag(MeasurePointInfoFlags.Equipment),
                GetCounter = flags.HasFlag(MeasurePointInfoFlags.Equipment),
                GetAttributes = flags.HasFlag(MeasurePointInfoFlags.Attributes),
                GetReports = flags.HasFlag(MeasurePointInfoFlags.Reports),
                GetAutoPollTask = flags.HasFlag(MeasurePointInfoFlags.AutoPoll),
                GetCustomer = flags.HasFlag(MeasurePointInfoFlags.Customer),
            };
        }
        [Obsolete]
        public Task<MeasurePoint> __CreateFromResponse(GetMeasurePointResponseParameters response, MeasurePointInfoFlags flags)
        {
            // Public pass-through to the private response builder, so other code can convert a
            // response it has already fetched.
            return CreateMeasurePointFromResponse(response, flags);
        }

        /// <summary>
        /// Returns null when the response has no point. Otherwise it makes one extra request for
        /// the servicing status by id, creates the matching subclass, and fills each optional part
        /// only when its flag is set. Expressions and copy settings are applied whatever the flags
        /// are.
        /// </summary>
        private async Task<MeasurePoint> CreateMeasurePointFromResponse(GetMeasurePointResponseParameters response, MeasurePointInfoFlags flags)
        {
            if (response.MeasurePoint == null) return null;

            var measurePointObject = response.MeasurePoint;

            var servicingStatus = await Server.ServicingStatus.GetByIdAsync(response.MeasurePoint.ServicingStatusId);
            var measurePoint = this.CreateMeasurePointFromInteropObject(measurePointObject, servicingStatus);

            if (flags.HasFlag(MeasurePointInfoFlags.Equipment) ||
                flags.HasFlag(MeasurePointInfoFlags.EquipmentReduced))
            {
                // With either equipment flag, a missing device or counter is set explicitly to
                // null instead of being left untouched.
                if (response.MeasurePoint.Device != null)
                {
                    // The device is attached together with its binding info (channels, cells and
                    // address map) taken from the same response.
                    measurePoint.SetDeviceInternal(Server.Equipment.CreateEquipmentInstanceFromInteropObject(response.MeasurePoint.Device, response.MeasurePoint.DeviceEquipmentModel),
                        new EquipmentBindingInfo()
                        {
                            Channels = response.Channels,
                            Cells = response.Cells,
                            Addresses = response.AddressMap
                        });
                }
                else
                    measurePoint.SetDeviceInternal(null, null);
                if (response.Counter != null)
                {
                    var counter = Server.Equipment.CreateEquipmentInstanceFromInteropObject(response.Counter, response.CounterModel);
                    measurePoint.SetCounterInternal(counter);
                }
                else
                    measurePoint.SetCounterInternal(null);
                // Sensors are attached only when the response lists them, and they are matched
                // against the node equipment it returned.
                if (response.SensorList != null)
                    SetSensors(measurePoint, response.NodeEquipment, response.SensorList);
            }
            if (flags.HasFlag(MeasurePointInfoFlags.Attributes))
                measurePoint.Attributes = new MeasurePointAttributeCollection(response.Attributes);
            if (flags.HasFlag(MeasurePointInfoFlags.AutoPoll))
            {
                measurePoint.SetAutoPollInternal(response.PollTaskList, response.BackupPoll);
            }
            if (flags.HasFlag(MeasurePointInfoFlags.Reports))
            {
                FillMeasurePointReports(response, measurePoint);
            }
            if (flags.HasFlag(MeasurePointInfoFlags.Customer))
            {
                if (response.Customer != null)
                    measurePoint.SetCustomerInternal(new Customer(response.Customer, Server));
                else
                    measurePoint.SetCustomerInternal(null);
            }

            // Expressions are replaced only when the response has them. A null list leaves the
            // point's current Expressions as they are.
            if (response.Expressions != null)
                measurePoint.Expressions = new ExpressionCollection(response.Expressions);
            FillDataCopySettings(measurePoint, response.DataCopySettings);

            // Marks the copy settings just loaded from the server as unmodified, so those values
            // are not treated as pending user edits.
            measurePoint.CopySettings.SetUnmodified();
            return measurePoint;
        }

        /// <summary>
        /// Joins the point's report links with the full report models and templates from the same
        /// response. A link is kept only if its ReportId is among
        /// ReportsWithAvailableReportTemplates. For example, links to reports 5 and 7 with only
        /// report 5 returned give one MeasurePointReport.
        /// </summary>
        private void FillMeasurePointReports(GetMeasurePointResponseParameters response, MeasurePoint measurePoint)
        {
            var reports = new List<MeasurePointReport>(response.Reports.Length);
            // ToDictionary throws ArgumentException if the response repeats a report or template
            // id.
            var reportsDict = response.ReportsWithAvailableReportTemplates.ToDictionary(x => (int)x.Id);
            var templateDict = response.AvailableReportTemplates.ToDictionary(x => (int)x.Id);
            for (int i = 0; i < response.Reports.Length; i++)
            {
                var mpReport = response.Reports[i];
                // ReportId.Value throws if a link arrives without a report id.
                if (reportsDict.ContainsKey(mpReport.ReportId.Value))
                {
                    var reportModel = reportsDict[mpReport.ReportId.Value];
                    // The link's template id is written onto the shared report model before
                    // conversion. When several links point to the same report, each one overwrites
                    // it in turn.
                    reportModel.ReportTemplateId = mpReport.ReportTemplateId;
                    var report = Reports.Report.FromReportObject(reportModel, Server);
                    if (mpReport.ReportTemplateId.HasValue)
                    {
                        // A template id that is missing from AvailableReportTemplates throws
                        // KeyNotFoundException from the dictionary indexer.
                        var reportTemplate = new Reports.ReportTemplate(templateDict[mpReport.ReportTemplateId.Value], Server);
                        reports.Add(new MeasurePointReport(report, reportTemplate));
                    }
                    else
                    {
                        reports.Add(new MeasurePointReport(report));
                    }
                }
            }
            measurePoint.Reports = new MeasurePointReportCollection(measurePoint, reports.ToArray());
        }

        /// <summary>
        /// Maps copy settings onto the point. The first T_cw entry sets the cold-water source
        /// point, and the first T entry turns on outdoor temperature copying with its source. A
        /// null or empty array changes nothing.
        /// </summary>
        private void FillDataCopySettings(MeasurePoint measurePoint, MeasurePointDataCopySettings[] dataCopySettings)
        {
            if (dataCopySettings == null || dataCopySettings.Length == 0)
                return;

            var copySetting = dataCopySettings.FirstOrDefault(r => r.DataParameter == DataParameter.T_cw);
            if (copySetting != null)
                measurePoint.CopySettings.ColdWaterMeasurePointId = copySetting.SourceMeasurePointId;

            copySetting = dataCopySettings.FirstOrDefault(r => r.DataParameter == DataParameter.T);
            if (copySetting != null)
            {
                measurePoint.CopySettings.CopyOutdoorTemperature = true;
                measurePoint.CopySettings.OutdoorMeasurePointId = copySetting.SourceMeasurePointId;
            }
        }

        /// <summary>
        /// Copies each year's monthly values into a ContractConsumption and marks it unmodified, so
        /// freshly loaded values are not seen as edits. A null array throws from the foreach.
        /// </summary>
        private ContractConsumptionCollection CreateContractConsumptionCollection(
            MeasurePoint measurePoint, MonthContractConsumption[] contractConsumptionArray)
        {
            var consumptionList = new List<ContractConsumption>();
            foreach (var contract in contractConsumptionArray)
            {
                var contractConsumption = new ContractConsumption()
                {
                    ContractDataParameter = contract.ContractDataParameter,
                    Year = contract.Year,
                    Jan = contract.Jan,
                    Feb = contract.Feb,
                    Mar = contract.Mar,
                    Apr = contract.Apr,
                    May = contract.May,
                    Jun = contract.Jun,
                    Jul = contract.Jul,
                    Aug = contract.Aug,
                    Sep = contract.Sep,
                    Oct = contract.Oct,
                    Nov = contract.Nov,
                    Dec = contract.Dec,
                };
                contractConsumption.SetUnmodified();
                consumptionList.Add(contractConsumption);
            }
            return new ContractConsumptionCollection(measurePoint, consumptionList.ToArray());
        }

        #region Obsolete
        
        /// <summary>
        /// Blocking wrappers over the async methods, with the same exceptions and results.
        /// </summary>
        public MeasurePoint GetById(int id) { return GetByIdAsync(id).GetAwaiter().GetResult(); }
        public MeasurePoint GetById(int id, MeasurePointInfoFlags flags) { return GetByIdAsync(id, flags).GetAwaiter().GetResult(); }
        public MeasurePoint[] GetList() { return GetListAsync().GetAwaiter().GetResult(); }
        public MeasurePoint[] GetList(MeasurePointType type, MeasurePointInfoFlags flags) { return GetListAsync(type, flags).GetAwaiter().GetResult(); }
        public MeasurePoint[] GetList(MeasurePointInfoFlags flags) { return GetListAsync(flags).GetAwaiter().GetResult(); }
        public MeasurePoint[] GetListByNode(int nodeId) { return GetListByNodeAsync(nodeId).GetAwaiter().GetResult(); }
        /// <summary>
        /// Goes straight to the private node query, so the flags reach it without a type filter.
        /// </summary>
        public MeasurePoint[] GetListByNode(int nodeId, MeasurePointInfoFlags flags) { return GetListByNodeInternalAsync(nodeId, flags).GetAwaiter().GetResult(); }
        public MeasurePoint[] GetListByNodeGroup(int nodeGroupId) { return GetListByNodeGroupAsync(nodeGroupId).GetAwaiter().GetResult(); }
        /// <summary>
        /// The public parameter order (type, flags) differs from the async overload (flags, type)
        /// it forwards to.
        /// </summary>
        public MeasurePoint[] GetListByNodeGroup(int nodeGroupId, MeasurePointType type, MeasurePointInfoFlags flags) { return GetListByNodeGroupAsync(nodeGroupId, flags, type).GetAwaiter().GetResult(); }
        public MeasurePoint[] GetListByRoom(int roomId) { return GetListByRoomAsync(roomId).GetAwaiter().GetResult(); }
        public MeasurePoint[] GetListByDevice(int deviceId) { return GetListByDeviceAsync(deviceId).GetAwaiter().GetResult(); }
        #endregion

        #region Async operations

        public Task<MeasurePoint[]> GetListAsync()
        {
            // No id, flag or type filter is passed, so the list request uses the builder's
            // defaults.
            return GetListInternalAsync();
        }
        async Task<IMeasurePoint[]> IMeasurePointManager.GetListAsync()
        {
            return await GetListAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Возвращает список  точек учета по списку идентификаторов.
        /// </summary>
        /// <param name="idList">Список идентификаторов.</param>
        /// <returns>Список точек учета.</returns>
        public Task<MeasurePoint[]> GetListAsync(IEnumerable<int> idList)
        {
            return GetListInternalAsync(idList);
        }

        public Task<MeasurePoint[]> GetListAsync(IEnumerable<int> idList, MeasurePointInfoFlags flags)
        {
            return GetListInternalAsync(idList, flags);
        }

        public Task<MeasurePoint[]> GetListAsync(MeasurePointInfoFlags flags)
        {
            return GetListInternalAsync(null, flags);
        }

        public Task<MeasurePoint[]> GetListAsync(MeasurePointType type)
        {
            return GetListAsync(type, MeasurePointInfoFlags.None);
        }

        async Task<IMeasurePoint[]> IMeasurePointManager.GetListAsync(MeasurePointType type, MeasurePointInfoFlags flags)
        {
            return await GetListAsync(type, flags).ConfigureAwait(false);
        }

        public Task<MeasurePoint[]> GetListAsync(MeasurePointType type, MeasurePointInfoFlags flags)
        {
            // The type is lifted to a nullable, so it is passed as a filter while the
            // parameterless overloads pass null.
            MeasurePointType? measurePointType = type;
            return GetListInternalAsync(null, flags, measurePointType);
        }

        /// <summary>
        /// Every list query with id, flag or type filters sends them to GetMeasurePointsList and
        /// converts the result with the same flags, so the objects built match the data requested.
        /// </summary>
        private async Task<MeasurePoint[]> GetListInternalAsync(IEnumerable<int> id = null, MeasurePointInfoFlags flags = MeasurePointInfoFlags.None, MeasurePointType? type = null)
        {
            var response = await Client.GetMeasurePointsList(id, flags, type).ConfigureAwait(false);
            return await CreateListFromResponse(response, flags).ConfigureAwait(false);
        }

        /// <summary>
        /// Возвращает список точек учета в указанной группе узлов.
        /// </summary>
        /// <param name="nodeGroupId">Идентификатор группы узлов.</param>
        public Task<MeasurePoint[]> GetListByNodeGroupAsync(int nodeGroupId)
        {
            return GetListByNodeGroupInternalAsync(nodeGroupId);
        }

        public Task<MeasurePoint[]> GetListByNodeGroupAsync(int nodeGroupId, MeasurePointType type)
        {
            return GetListByNodeGroupInternalAsync(nodeGroupId, MeasurePointInfoFlags.None, type);
        }

        public Task<MeasurePoint[]> GetListByNodeGroupAsync(int nodeGroupId, MeasurePointInfoFlags flags, MeasurePointType type)
        {
            return GetListByNodeGroupInternalAsync(nodeGroupId, flags, type);
        }

        /// <summary>
        /// Same list request as GetListInternalAsync, with the node group id supplied as the fourth
        /// argument and no id list.
        /// </summary>
        private async Task<MeasurePoint[]> GetListByNodeGroupInternalAsync(int nodeGroupId, MeasurePointInfoFlags flags = MeasurePointInfoFlags.None, MeasurePointType? type = null)
        {
            var response = await Client.GetMeasurePointsList(null,
                flags, type, nodeGroupId).ConfigureAwait(false);
            return await CreateListFromResponse(response, flags).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the equipment-related endpoint and its own converter. This one replaces communal
        /// points with instances that carry their Room, and it loads no optional parts.
        /// </summary>
        public async Task<MeasurePoint[]> GetListByDeviceAsync(int deviceId)
        {
            var client = new MeasurePointsClient(Client);
            var  response = await client.GetEquipmentRelatedMeasurePointsAsync(deviceId).ConfigureAwait(false);
            return (await EquipmentrelatedMeasurePointsFromResponse(response).ConfigureAwait(false)).ToArray();
        }

        public async Task<MeasurePoint[]> GetListByPollConnectionAsync(int pollConnectionId)
        {
            var client = new MeasurePointsClient(Client);
            var response = await client.GetMeasurePointsByPollConnectionIdAsync(pollConnectionId).ConfigureAwait(false);
            // Converted with no flags, so these points carry no equipment, attributes or customer.
            return await CreateListFromResponse(response, MeasurePointInfoFlags.None).ConfigureAwait(false);
        }

        public async Task<MeasurePoint[]> GetListByRoomAsync(int roomId)
        {
            var client = new MeasurePointsClient(Client);
            var response = await client.GetMeasurePointsByRoomIdAsync(roomId).ConfigureAwait(false);
            return await CreateListFromResponse(response, MeasurePointInfoFlags.None).ConfigureAwait(false);
        }

        public Task<MeasurePoint[]> GetListByNodeAsync(int nodeId)
        {
            return GetListByNodeInternalAsync(nodeId);
        }

        public Task<MeasurePoint[]> GetListByNodeAsync(int nodeId, MeasurePointType type, MeasurePointInfoFlags flags)
        {
            return GetListByNodeInternalAsync(nodeId, flags, type);
        }

        /// <summary>
        /// Only the Equipment, Attributes and Customer flags are forwarded to the node endpoint.
        /// The full flags still control what CreateListFromResponse attaches from the response.
        /// </summary>
        private async Task<MeasurePoint[]> GetListByNodeInternalAsync(int nodeId, MeasurePointInfoFlags flags = MeasurePointInfoFlags.None, MeasurePointType? type = null)
        {
            var client = new MeasurePointsClient(Client);
            var response = await client.GetMeasurePointsByNodeIdAsync(nodeId, flags.HasFlag(MeasurePointInfoFlags.Equipment),
                flags.HasFlag(MeasurePointInfoFlags.Attributes), flags.HasFlag(MeasurePointInfoFlags.Customer), null,
                type).ConfigureAwait(false);
            return await CreateListFromResponse(response, flags).ConfigureAwait(false);
        }

        private Task<MeasurePoint[]> CreateListFromResponse(GetMeasurePointListResponseParameters response, MeasurePointInfoFlags flags)
        {
            return CreateListFromResponse(response, flags, Server);
        }

        /// <summary>
        /// Fetches the whole servicing status list once, so every point in the response is resolved
        /// locally instead of with one request per point.
        /// </summary>
        internal static async Task<MeasurePoint[]> CreateListFromResponse(GetMeasurePointListResponseParameters response,
            MeasurePointInfoFlags flags, RallatroServer server)
        {
            var servicingStatus = await server.ServicingStatus.GetListAsync().ConfigureAwait(false);
            return await CreateListFromResponse(response, servicingStatus, flags, server);
        }

        /// <summary>
        /// Builds the points in response order. Equipment and customers are looked up in
        /// dictionaries built once from the response arrays.
        /// </summary>
        private static async Task<MeasurePoint[]> CreateListFromResponse(GetMeasurePointListResponseParameters response,
            ServicingStatus.ServicingStatus[] servicingStatus, MeasurePointInfoFlags flags, RallatroServer server)
        {
            IDictionary<int, Equipment> equipmentDict = null;
            // The equipment dictionary exists only when the Equipment flag is set. The same flag
            // guards every later use of it.
            if (flags.HasFlag(MeasurePointInfoFlags.Equipment))
                equipmentDict = await server.Equipment.CreateEquipmentDictionaryFromInteropObjectsArray(response.Equipment, response.EquipmentModels).ConfigureAwait(false);
            // Null when the response has no customers, which skips customer assignment below.
            // Duplicate customer ids throw.
            var customerDict = response.Customers?.ToDictionary(x => x.Id);

            var measurePoints = new MeasurePoint[response.MeasurePoints.Length];
            for (int i = 0; i < response.MeasurePoints.Length; i++)
            {
                // First throws InvalidOperationException if a point's ServicingStatusId is not in
                // the loaded status list.
                measurePoints[i] = CreateMeasurePointFromInteropObject(response.MeasurePoints[i], servicingStatus.First(x => x.Id == response.MeasurePoints[i].ServicingStatusId), server);
                if (flags.HasFlag(MeasurePointInfoFlags.Equipment))
                {
                    // List results get the device without binding info, unlike the single-point
                    // path, which passes channels, cells and addresses.
                    measurePoints[i].SetDeviceInternal(sp(equipmentDict, response.MeasurePoints[i].DeviceId), null);
                    measurePoints[i].SetCounterInternal(sp(equipmentDict, response.MeasurePoints[i].CounterId));
                }
                if (flags.HasFlag(MeasurePointInfoFlags.Attributes))
                    measurePoints[i].Attributes = new MeasurePointAttributeCollection(response.MeasurePoints[i].Attributes);
                // A customer id with no matching customer in the response leaves Customer unset
                // rather than throwing.
                if (customerDict != null && flags.HasFlag(MeasurePointInfoFlags.Customer))
                {
                    if (response.MeasurePoints[i].CustomerId != null)
                    {
                        if (customerDict.TryGetValue(response.MeasurePoints[i].CustomerId.Value, out Models.Customer item))
                        {
                            measurePoints[i].Customer = new Core.Customer(item, server);
                        }
                    }
                }
            }
            return measurePoints;
        }

        /// <summary>
        /// Converts interop points one at a time, awaiting a separate servicing status lookup for
        /// each. A null array throws ArgumentNullException.
        /// </summary>
        internal async Task<MeasurePoint[]> MeasurePointObjectArrayToMeasurePointArray(Models.MeasurePoint[] measurePoints)
        {
            if (measurePoints == null)
                throw new ArgumentNullException("MeasurePoint");

            var list = new MeasurePoint[measurePoints.Length];
            for (int i = 0; i < measurePoints.Length; i++)
            {
                list[i] = this.CreateMeasurePointFromInteropObject(measurePoints[i], await Server.ServicingStatus.GetByIdAsync(measurePoints[i].ServicingStatusId));
            }
            return list;
        }

        /// <summary>
        /// Splits last-data entries into two independent arrays. For example, three entries where
        /// two have consumption and one has totals give arrays of length 2 and 1, so the indexes of
        /// the two arrays do not line up.
        /// </summary>
        public static MeasurePointLastDataList __CreateLastConsumptionFromResponse(GetLastDataResponse response)
        {
            var consumptionRecords = new List<MeasurePointLastConsumptionRecord>();
            var totalsRecords = new List<MeasurePointLastTotalsRecord>();

            foreach (var d in response.LastData)
            { 
                if (d.Consumption != null)
                    consumptionRecords.Add(MeasurePointData.ConvertToMeasurePointLastConsumptionRecord(d));
                if (d.Totals != null)
                    totalsRecords.Add(MeasurePointData.ConvertToMeasurePointLastTotalsRecord(d));
            }

            return new MeasurePointLastDataList(consumptionRecords.ToArray(), totalsRecords.ToArray());
        }

        #endregion

        #region Object creater

        public RegularMeasurePoint CreateRegularMeasurePoint(Node node, string title, SystemType systemType)
        {
            // The node must come from this same server instance, otherwise InvalidServerException
            // is thrown before the point is constructed.
            if (!node.BelongsTo(Server))
                throw new InvalidServerException(EntityType.Node);
            return new RegularMeasurePoint(title, systemType, node, Server);
        }

        #endregion

        /// <summary> Возвращает точки учета, использующие указанное оборудование. </summary>
        /// <param name="infoFlags"> Информация о точках учета для загрузки. </param>
        /// <returns> Соответствия оборудования и точек учета.</returns>
        public Task<MeasurePointEquipmentUsage[]> GetEquipmentRelatedMeasurePoints(MeasurePointInfoFlags infoFlags)
        {
            return GetEquipmentRelatedMeasurePoints(null, infoFlags);
        }

        /// <summary> Возвращает точки учета, использующие указанное оборудование. </summary>
        /// <param name="equipment"> Фильтр по оборудованию. </param>
        /// <param name="infoFlags"> Информация о точках учета для загрузки. </param>
        /// <returns> Соответствия оборудования и точек учета.</returns>
        public async Task<MeasurePointEquipmentUsage[]> GetEquipmentRelatedMeasurePoints(Equipment equipment, MeasurePointInfoFlags infoFlags)
        {
            var measurePointClient = new MeasurePointsClient(Client);
            var relatedPointsResponse = await measurePointClient.GetEquipmentRelatedMeasurePointsAsync(equipment?.Id).ConfigureAwait(false);
            var equipmentUsage = new List<MeasurePointEquipmentUsage>();
            var measurePoints = await EquipmentrelatedMeasurePointsFromResponse(relatedPointsResponse);

            if (infoFlags.HasFlag(MeasurePointInfoFlags.Equipment))
            {
                var equipmentClient = new EquipmentClient(Client);
                // Yield wraps the single equipment id into a one-item sequence for the list
                // request.
                var equipmentResponse = await equipmentClient.GetEquipmentListAsync(equipment == null ? null : equipment.Id.Yield()).ConfigureAwait(false);
                await FillUsageWithEquipmentAsync(equipmentResponse, relatedPointsResponse.EquipmentUsage, equipmentUsage, measurePoints).ConfigureAwait(false);
            }
            else
            {
                equipmentUsage.AddRange(measurePoints.Select(x => new MeasurePointEquipmentUsage { MeasurePoint = x }));
            }
            
            return equipmentUsage.ToArray();
        }

        private async Task FillUsageWithEquipmentAsync(GetEquipmentListResponseParameters equipmentResponse, Interop.MeasurePointEquipmentUsage[] equipmentUsageSource, List<MeasurePointEquipmentUsage> equipmentUsage, List<MeasurePoint> measurePoints)
        {
            // First attaches a device to every point whose model DeviceId is among the loaded
            // equipment. Then it pairs each usage entry with its equipment and point. Entries
            // whose equipment was not returned are dropped, and a point id not in the list gives a
            // null MeasurePoint.
            var equipmentList = await Server.Equipment.CreateEquipmentDictionaryFromInteropObjectsArray(equipmentResponse.List, equipmentResponse.ModelList);
            foreach (var mp in measurePoints.Where(m => m.Model.DeviceId.HasValue))
            {
                if (equipmentList.TryGetValue(mp.Model.DeviceId.Value, out Equipment device))
                    mp.SetDeviceInternal(device, null);
            }
            foreach (var item in equipmentUsageSource)
            {
                if (equipmentList.TryGetValue(item.EquipmentId, out Equipment eq))
                    equipmentUsage.Add(new MeasurePointEquipmentUsage { Equipment = eq, MeasurePoint = measurePoints.FirstOrDefault(x => x.Id == item.MeasurePointId) });
            }
        }

        /// <summary>
        /// Converts the points, then swaps each communal one for a CommunalMeasurePoint rebuilt
        /// with its Room. Positions stay the same: for [R1, C2, R3], only index 1 is replaced.
        /// </summary>
        private async Task<List<MeasurePoint>> EquipmentrelatedMeasurePointsFromResponse(GetEquipmentRelatedMeasurePointsResponseParameters response)
        {
            var measurePoints = (await MeasurePointObjectArrayToMeasurePointArray(response.MeasurePoints)).ToList();
            var measurePointsToConvert = measurePoints.Where(x => x.Type == MeasurePointType.Communal).Select(x => (CommunalMeasurePoint)x).ToList();
            var communalList = new List<CommunalMeasurePoint>(measurePointsToConvert.Count);
            // Makes one house request per distinct node id among the communal points, so points in
            // the same house share one room lookup.
            var houseRooms = await GetHouseRoomsReferences(measurePointsToConvert);

            // The status list is loaded here even though the base conversion already resolved a
            // status per point, because the rebuilt communal instances need one passed in.
            var servicingStatusList = await Server.ServicingStatus.GetListAsync();
            foreach (var mp in measurePointsToConvert)
            {
                // The dictionary key always exists because the keys come from these same points.
                // The room is null when the house has no room with that RoomId.
                var room = houseRooms[mp.NodeId].FirstOrDefault(x => x.Id == mp.RoomId);
                communalList.Add(new CommunalMeasurePoint(mp.Model, room, servicingStatusList.FirstOrDefault(x => x.Id == mp.Model.ServicingStatusId), Server));
            }
            foreach (var communalMp in communalList)
            {
                // The index is found by Id, so the communal instance takes the exact slot of the
                // point it replaces.
                var index = measurePoints.IndexOf(measurePoints.First(x => x.Id == communalMp.Id));
                if (index != -1)
                    measurePoints[index] = communalMp;
            }
            return measurePoints;
        }

        private async Task<Dictionary<int, RoomCollection>> GetHouseRoomsReferences(List<CommunalMeasurePoint> measurePointsToConvert)
        {
            var houseRooms = new Dictionary<int, RoomCollection>();
            var houseIds = measurePointsToConvert.Select(x => x.NodeId).Distinct();
            foreach (var houseId in houseIds)
            {
                // Rooms must be requested through NodeInfoFlags.Rooms for house.Rooms to be
                // filled.
                var house = await Server.Communal.GetHouseByIdAsync(houseId, NodeInfoFlags.Rooms);
                houseRooms.Add(houseId, house.Rooms);
            }
            return houseRooms;
        }

        internal MeasurePoint CreateMeasurePointFromInteropObject(Models.MeasurePoint measurePoint, ServicingStatus.ServicingStatus servicingStatus)
        {
            return CreateMeasurePointFromInteropObject(measurePoint, servicingStatus, Server);
        }

        /// <summary>
        /// Chooses the subclass from the model's Type. Any type other than Regular or Communal
        /// throws ArgumentException. AdmissionDate is copied after construction.
        /// </summary>
        internal static MeasurePoint CreateMeasurePointFromInteropObject(Models.MeasurePoint measurePoint, ServicingStatus.ServicingStatus servicingStatus, RallatroServer server)
        {
            MeasurePoint mp = null;
            if (measurePoint.Type == MeasurePointType.Regular)
                mp = new RegularMeasurePoint(measurePoint, servicingStatus, server);
            else if (measurePoint.Type == MeasurePointType.Communal)
                mp = new Communal.CommunalMeasurePoint(measurePoint, servicingStatus, server);
            else
                throw new ArgumentException();

            mp.AdmissionDate = measurePoint.AdmissionDate;
            return mp;
        }

        /// <summary>
        /// Builds an equipment dictionary by Id from the node equipment response. A sensor whose
        /// equipment is not in it is skipped silently. Duplicate equipment ids throw.
        /// </summary>
        private void SetSensors(MeasurePoint measurePoint, GetEquipmentListResponseParameters equipmentListResponse, Models.Sensor[] sensorList)
        {
            var equipment = Server.Equipment.CreateListFromResponse(equipmentListResponse);
            var equipmentDictionary = equipment.ToDictionary(x => x.Id);
            var sensors = new List<Sensor>();
            for (int i = 0; i < sensorList.Length; i++)
            {
                var s = sensorList[i];
                if (equipmentDictionary.TryGetValue(s.EquipmentId, out Equipment eq))
                {
                    sensors.Add(new Sensor(s.Parameter, eq));
                }
            }
            measurePoint.Sensors = new MeasurePointSensorsInformation(measurePoint, sensors.ToArray());
        }

        /// <summary>
        /// Returns the equipment for the given id, or null when the id is null or missing from the
        /// dictionary, so absent devices and counters simply become null.
        /// </summary>
        internal static Equipment sp(IDictionary<int, Equipment> devices, int? deviceId)
        {
            if (deviceId != null && devices.TryGetValue(deviceId.Value, out Equipment d))
                return d;
            return null;
        }
    }
}
