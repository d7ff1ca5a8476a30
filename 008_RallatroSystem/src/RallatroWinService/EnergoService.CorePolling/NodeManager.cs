/*
 * Loads metering nodes through the server client and turns the interop models into Node, House or
 * PowerSource objects, filling only the parts that the NodeInfoFlags ask for. Single lookups go
 * through GetInternalAsync, which fetches one node response plus inspectors and servicing statuses
 * and passes them to the static CreateNodeFromResponse. List lookups go through
 * GetListInternalAsync and CreateNodeListFromResponse, which build lookup tables once per response
 * and attach entries to each node. Synchronous methods block on the async ones. Node change
 * notifications are reloaded one at a time behind a semaphore and raised through the NodeChanged
 * event.
 */
namespace Rallatro.Core
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using Rallatro.Administration;
	using Rallatro.Common;
	using Rallatro.Communal;
	using Rallatro.Core.Nodes.ContractConsumption;
	using Rallatro.Diag;
	using Rallatro.Http;
	using Rallatro.Http.Api;
	using Rallatro.Http.Core;
	using Rallatro.Interop;
	using Rallatro.Models;
	using Rallatro.Reports;
	using NodeContractConsumption = Rallatro.Core.Nodes.ContractConsumption.NodeContractConsumption;
	using Report = Rallatro.Reports.Report;
	using ReportTemplate = Rallatro.Reports.ReportTemplate;

	/// <summary>
	///  Менеджер объектов учета.
	/// </summary>
	public class NodeManager : ServerObject, INodeManager
	{
		/// <summary>
		/// Wraps server notifications for EntityType.Node; it owns the subscriber list behind
		/// NodeChanged and turns each notification into event args through NodeChangedCallback.
		/// </summary>
		private EntityChangedEventHandler<NodeChangedEventArgs> nodeChanged;

		/// <summary>
		/// Starts with one slot, so change callbacks reload nodes one after another rather than in
		/// parallel.
		/// </summary>
		private SemaphoreSlim _nodeChangedSemaphore = new SemaphoreSlim(1, 1);

		internal NodeManager(RallatroServer server) : base(server)
		{
			// The callback is bound here, so every notification the handler receives is passed
			// through NodeChangedCallback before subscribers see it.
			nodeChanged = new EntityChangedEventHandler<NodeChangedEventArgs>(server, EntityType.Node, this, NodeChangedCallback);
		}

		/// <summary>
		/// Возникает при добавлении объекта учета.
		/// </summary>
		public event EventHandler<NodeChangedEventArgs> NodeChanged
		{
			// Subscriptions are stored in the shared handler rather than in a compiler-generated
			// field, so the handler decides when and how subscribers are invoked.
			add { nodeChanged.AddEventHandler(value); }
			remove { nodeChanged.RemoveEventHandler(value); }
		}

		/// <summary>
		/// Builds the event args for one change notification by reloading the node with a fixed set
		/// of details. A deleted node cannot be loaded, so it gets a null node. A RallatroException
		/// during the load makes the callback return null instead of event args.
		/// </summary>
		private async Task<NodeChangedEventArgs> NodeChangedCallback(EntityChangedNotifyParameters notifyData)
		{
			// Awaited before the try block, so the finally clause releases only a slot that was
			// actually taken.
			await _nodeChangedSemaphore.WaitAsync();

			Node node;
			try
			{
				if (notifyData.Operation == EntityOperationType.Deleted)
				{
					node = null;
				}
				else
				{
					// Suppliers is among these flags, so each reload also fetches the inspector
					// list.
					node = await GetByIdAsync(notifyData.EntityId,
						NodeInfoFlags.Customer | NodeInfoFlags.Serviceman | NodeInfoFlags.ServiceCompany | NodeInfoFlags.Suppliers | NodeInfoFlags.Attributes);
				}
			}
			catch (RallatroException)
			{
				return null;
			}
			finally
			{
				// Runs on success, on the caught exception and on any other exception, so one
				// failed reload cannot keep later notifications waiting.
				_nodeChangedSemaphore.Release();
			}

			return new NodeChangedEventArgs(notifyData.Operation, notifyData.EntityId, node);
		}

		[System.Obsolete]
		public Node __CreateNodeFromInteropObject( Rallatro.Models.Node nodeObject)
		{
            // Delegates to the static factory with this manager's server, so the node type is
            // chosen the same way as in every other load path.
            return CreateNodeFromInteropObject(nodeObject, this.Server);
		}

		/// <summary>
		/// Возвращает значение, определяющее, разрешены ли пользователю операции с объектом.
		/// </summary>
		public bool IsEditAllowed
		{
			get
			{
				// Both this property and IsDeleteAllowed test the same EditNode right, so a user
				// who may edit nodes may also delete them.
				return Server.IsPermissionGranted(AccessRight.EditNode);
			}
		}

		/// <summary>
		/// Возвращает значение, определяющее, разрешено ли пользователю удаление объекта.
		/// </summary>
		public bool IsDeleteAllowed
		{
			get
			{
				return Server.IsPermissionGranted(AccessRight.EditNode);
			}
		}

		/// <summary>
		/// Создает новый объект учета.
		/// </summary>
		/// <param name="title">Наименование нового объекта учета.</param>
		/// <returns></returns>
		public Node NewNode(string title)
		{
			// An empty address is passed, so the node is never created with a null address through
			// this overload.
			return NewNode(title, string.Empty);
		}

		/// <summary>
		/// Создает новый объект учета.
		/// </summary>
		/// <param name="title">Наименование нового объекта учета.</param>
		/// <param name="address">Адрес нового объекта учета.</param>
		/// <returns></returns>
		public Node NewNode(string title, string address)
		{
			return new Node(title, address, Server);
		}

		/// <summary>
		/// Создает новый источник питания.
		/// </summary>
		/// <param name="title">Наименование нового объекта учета.</param>
		/// <param name="address">Адрес нового объекта учета.</param>
		/// <returns></returns>
		public PowerSource NewPowerSource(string title, string address)
		{
			return new PowerSource(title, address, Server);
		}

		/// <summary>
		/// Создает новый источник питания.
		/// </summary>
		/// <param name="title">Наименование нового объекта учета.</param>
		/// <returns></returns>
		public PowerSource NewPowerSource(string title)
		{
			// Uses an empty address, like the matching NewNode overload.
			return NewPowerSource(title, string.Empty);
		}

		/// <summary>
		/// Возвращает инициализированный объект учета.
		/// </summary>
		/// <param name="id">Идентификатор объекта учета.</param>
		/// <returns></returns>
		public Task<Node> GetByIdAsync(int id)
		{
			// NodeInfoFlags.None loads only the base node and its territory; no optional parts are
			// filled.
			return GetByIdAsync(id, NodeInfoFlags.None);
		}

		/// <summary>
		/// Возвращает инициализированный объект учета.
		/// </summary>
		/// <param name="id">Идентификатор объекта учета.</param>
		/// <param name="flags">Флаги, определяющие загружаемую информацию о объекте.</param>
		/// <returns></returns>
		public Task<Node> GetByIdAsync(int id, NodeInfoFlags flags)
		{
			return GetInternalAsync(id, null, flags);
		}

		/// <summary>
		/// Возвращает инициализированный объект учета.
		/// </summary>
		/// <param name="number">Номер объекта учета.</param>
		/// <returns></returns>
		public Task<Node> GetByNumberAsync(int number)
		{
			return GetByNumberAsync(number, NodeInfoFlags.None);
		}

		/// <summary>
		/// Возвращает инициализированный объект учета.
		/// </summary>
		/// <param name="number">Номер объекта учета.</param>
		/// <param name="flags">Флаги, определяющие загружаемую информацию о объекте.</param>
		/// <returns></returns>
		public Task<Node> GetByNumberAsync(int number, NodeInfoFlags flags)
		{
			return GetInternalAsync(null, number, flags);
		}

		/// <summary>
		/// Shared by the id and number lookups; exactly one of the two must have a value. For
		/// example, id 5 with a null number calls GetNodeById, while null id with number 12 calls
		/// GetNodeByNumber. Returns null when the server response holds no node.
		/// </summary>
		private async Task<Node> GetInternalAsync(int? id, int? number, NodeInfoFlags flags)
		{
			// Rejects both the case where neither value is given and the case where both are
			// given.
			if ((!id.HasValue && !number.HasValue) ||
				(id.HasValue && number.HasValue))
			{
				throw new ArgumentException("Должен быть задан идентификатор или номер объекта учета.");
			}

			var response = await (id.HasValue ?
				Client.GetNodeById(id.Value.ToId(), flags).ConfigureAwait(false) :
				Client.GetNodeByNumber(number.Value.ToId(), flags).ConfigureAwait(false));

			Inspector[] inspectorList = null;
			if (flags.HasFlag(NodeInfoFlags.Suppliers))
			{
				// Inspectors are needed only to resolve the inspector id on each supplier
				// contract, so they are fetched only when Suppliers is requested.
				inspectorList = await Server.Inspectors.GetListAsync().ConfigureAwait(false);
			}

			// Servicing statuses are always fetched, because CreateNodeFromResponse needs the list
			// to build measure points for the Systems and Rooms flags.
			var servicingStatusTask = Server.ServicingStatus.GetListAsync().ConfigureAwait(false);

			var node = CreateNodeFromResponse(response, inspectorList, await servicingStatusTask, flags, Server);
			if (node == null)
			{
				return null;
			}

			// User diagnostic settings and contract consumption come from separate clients keyed
			// by node.Id, so they can be loaded only after the node exists.
			if (flags.HasFlag(NodeInfoFlags.UserDiagSettings))
			{
				var udc = await new NodeUserDiagParamsClient(Client).GetAsync(node.Id).ConfigureAwait(false);
				node.UserDiagSettings = new UserDiagSettingsCollection(udc.Select(x => new UserDiagSettings(x)));
			}

			if (flags.HasFlag(NodeInfoFlags.ContractConsumption))
			{
				var contractConsumptionContainer = await new ContractConsumptionClient(Client).GetNodeContractAsync(node.Id);
				node.ContractConsumption = new NodeContractConsumption(contractConsumptionContainer.Contract);
				// One container response supplies both the contract values and the consumption
				// limit.
				node.ConsumptionLimit = new NodeContractConsumption(contractConsumptionContainer.Limit);
			}

			return node;
		}

		/// <summary>
		/// Static so that other managers can build a node from a response they already hold. Each
		/// flag fills one part of the node independently. A null response.Node returns null before
		/// the server is checked. Several parts throw ArgumentNullException when their flag is set
		/// but the response leaves the matching array null.
		/// </summary>
		internal static Node CreateNodeFromResponse(GetNodeResponse response, Inspector[] inspectorList, ServicingStatus.ServicingStatus[] servicingStatusList, NodeInfoFlags flags, RallatroServer server)
		{
			if (response.Node == null)
			{
				return null;
			}

			if (server == null)
			{
				throw new ArgumentNullException(nameof(server));
			}

			var node = CreateNodeFromInteropObject(response.Node, server);

			node.LicenseCount = response.Node.LicenseCount;
			// Territory is always set, whatever the flags.
			node.SetTerritoryInternal(new Territory(response.Territory, server));

			if (flags.HasFlag(NodeInfoFlags.Systems))
			{
				// The measure point array from the response is sorted in place by this call.
				var systems = CreateMeasurePointListOrdered(node, response.MeasurePoints, servicingStatusList, server);
				node.Systems = new NodeSytemsInformation(node, systems);
			}

			if (flags.HasFlag(NodeInfoFlags.Customer))
			{
				// With the flag set, a missing customer is stored explicitly as null rather than
				// leaving whatever the node held.
				if (response.Customer != null)
				{
					node.SetCustomerInternal(new Customer(response.Customer, server));
				}
				else
				{
					node.SetCustomerInternal(null);
				}
			}

			if (flags.HasFlag(NodeInfoFlags.Serviceman))
			{
				if (response.Serviceman != null)
				{
					node.SetServicemanInternal(server.Accounts.AccountBaseObjectToAccountBase(response.Serviceman));
				}
				else
				{
					node.SetServicemanInternal(null);
				}
			}
			if (flags.HasFlag(NodeInfoFlags.ServiceCompany))
			{
				if (response.ServiceCompany != null)
				{
					node.SetServiceCompanyInternal(server.ServiceCompanies.ServiceCompanyObjectToServiceCompany(response.ServiceCompany));
				}
				else
				{
					node.SetServiceCompanyInternal(null);
				}
			}

			if (flags.HasFlag(NodeInfoFlags.Suppliers))
			{
				// Created before the null check, so the node already holds an empty supplier
				// collection when the exception is thrown.
				node.Suppliers = new NodeSuppliersInformation(node);
				if (response.NodeSuppliers == null)
				{
					throw new ArgumentNullException(nameof(response.NodeSuppliers));
				}
				foreach (var ns in response.NodeSuppliers)
				{
					// A contract with no supplier id is stored with a null supplier; otherwise the
					// supplier is looked up in response.Suppliers by that id.
					var supplier = ns.SupplierId.HasValue ? server.Suppliers.CreateSupplierFromInteropObject(response.Suppliers[ns.SupplierId.Value]) : null;
					// The inspector is null when inspectors were not loaded or none has a matching
					// id.
					node.Suppliers.SetSupplierInternal(ns.SystemType, supplier, ns.ContractNumber, ns.ContractDate, inspectorList?.FirstOrDefault(x => x.Id == ns.InspectorId));
				}
			}

			if (flags.HasFlag(NodeInfoFlags.NodeGroups))
			{
				node.NodeGroups = new NodeGroupCollection(node, NodeGroupManager.GetListFromResponse(response.NodeGroupResponseParameters, server));
			}

			if (flags.HasFlag(NodeInfoFlags.BalanceFormulae))
			{
				if (response.BalanceFormulas == null)
				{
					throw new ArgumentNullException(nameof(response.BalanceFormulas));
				}

				// Formulae keep the order of the response array; any null entry stops the whole
				// load with an exception.
				var formulae = new BalanceFormula[response.BalanceFormulas.Length];
				for (int i = 0; i < response.BalanceFormulas.Length; i++)
				{
					if (response.BalanceFormulas[i] == null)
					{
						throw new ArgumentNullException(nameof(response.BalanceFormulas) + " i");
					}
					formulae[i] = new BalanceFormula(response.BalanceFormulas[i].Symbol,
													 response.BalanceFormulas[i].Expression,
													 response.BalanceFormulas[i].Seasons);
				}

				node.BalanceFormulae = new BalanceFormulaCollection(formulae);
			}

			if (flags.HasFlag(NodeInfoFlags.DiagSettings))
			{
				if (response.DiagParams == null)
				{
					throw new ArgumentNullException(nameof(response.DiagParams));
				}

				// Built the same way as the balance formulae: one setting per response entry, in
				// the same order.
				var diag = new DiagSetting[response.DiagParams.Length];
				for (int i = 0; i < response.DiagParams.Length; i++)
				{
					if (response.DiagParams[i] == null)
					{
						throw new ArgumentNullException(nameof(response.DiagParams) + " i");
					}
					diag[i] = new DiagSetting(
						response.DiagParams[i].IncidentType,
						response.DiagParams[i].IsEnabled,
						response.DiagParams[i].Value1,
						response.DiagParams[i].Value2);
				}
				node.DiagSettings = new DiagSettingCollection(diag);
			}

			if (flags.HasFlag(NodeInfoFlags.Reports))
			{
				if (response.NodeReports == null)
				{
					throw new ArgumentNullException(nameof(response.NodeReports));
				}

				var reports = new NodeReport[response.NodeReports.Length];
				for (int i = 0; i < response.NodeReports.Length; i++)
				{
					if (response.NodeReports == null)
					{
						throw new ArgumentNullException(nameof(response.NodeReports) + " i");
					}

					// Each entry carries both its report and its template, which are wrapped
					// together as one NodeReport.
					var report = Report.FromReportObject(response.NodeReports[i].Report, server);
					var template = new ReportTemplate(response.NodeReports[i].Template, server);
					reports[i] = new NodeReport(report, template);
				}

				node.Reports = new NodeReportCollection(node, reports);
			}

			if (flags.HasFlag(NodeInfoFlags.Equipment))
			{
				node.Equipment = new NodeEquipmentCollection(node, server.Equipment.CreateEquipmentArrayFromInteropObjectsArray(
					response.Equipment, response.EquipmentModels));

				if (flags.HasFlag(NodeInfoFlags.PollConnections))
				{
					if (response.PollConnections == null)
					{
						throw new ArgumentNullException(nameof(response.PollConnections));
					}

					// Connections are attached per device only when both Equipment and
					// PollConnections are requested. A device gets every connection whose
					// EquipmentIdList contains its id. For example, connections listing ids {3, 7}
					// and {7} both go to device 7, and only the first goes to device 3.
					foreach (var equipment in node.Equipment)
					{
						var pca = response.PollConnections.Where(x => x.EquipmentIdList.Any(y => y == equipment.Id)).ToArray();
						// Devices with no matching connection keep their PollSettings connections
						// untouched.
						if (pca.Length > 0)
						{
							equipment.PollSettings.Connections = server.Equipment.CreatePollConnectionArray(pca).ToArray();
						}
					}
				}
			}

			if (flags.HasFlag(NodeInfoFlags.PollConnections))
			{
				// Independent of the Equipment flag: the node-level collection holds all
				// connections from the response.
				node.PollConnections = new PollConnectionCollection(server.Equipment.CreatePollConnectionArray(response.PollConnections), node);
			}

			if (flags.HasFlag(NodeInfoFlags.Signaling))
			{
				if (response.Signaling == null)
				{
					throw new ArgumentNullException(nameof(response.Signaling));
				}

				var signaling = new NodeSignal[response.Signaling.Length];
				for (int i = 0; i < response.Signaling.Length; i++)
				{
					if (response.Signaling == null)
					{
						throw new ArgumentNullException(nameof(response.Signaling) + " i");
					}
					signaling[i] = new NodeSignal(response.Signaling[i].Id, response.Signaling[i].SignalTitle, response.Signaling[i].CurrentState, node);
				}

				node.Signaling = new NodeSignalCollection(node, signaling);
			}

			// Rooms are filled only for House nodes; for other node types the flag has no effect.
			if (flags.HasFlag(NodeInfoFlags.Rooms) && node.Type == NodeType.House)
			{
				var rooms = server.Rooms.RoomObjectArrayToRoomArray(response.Rooms);
				var house = ((House)node);
				// Set before the communal measure points are built, because
				// CreateCommunalMeasurePointList looks up each point's room in house.Rooms.
				house.Rooms = new RoomCollection(house, rooms);

				// Points without a room id are dropped; the rest are grouped per room by matching
				// RoomId. Counter and device links need Equipment, which is filled earlier in this
				// method only when its flag is set.
				var mps = CreateCommunalMeasurePointList(response.RoomsMeasurePoints, servicingStatusList, house, server).Where(x => x.Model.RoomId.HasValue).ToArray();
				foreach (var room in ((House)node).Rooms)
				{
					room.MeasurePoints = mps.Where(x => x.RoomId == room.Id).ToArray();
				}
			}

			if (flags.HasFlag(NodeInfoFlags.ContractTemperature))
			{
				node.ContractTemperature = ContractTemperatureObjectToContractTemperature(server, response.ContractTemperature);
			}

			if (flags.HasFlag(NodeInfoFlags.Attributes))
			{
				node.Attributes = new NodeAttributeCollection(node, response.NodeAttributes);
			}

			if (flags.HasFlag(NodeInfoFlags.PowerSources))
			{
				if (response.Node.PowerSources != null)
				{
					// ToDictionary keys by system type, so two power source entries for the same
					// system would throw.
					node.PowerSources = new ObservableDictionary<SystemType, int>(
						response.Node.PowerSources.ToDictionary(x => x.System, x => x.SourceNodeId));
				}
				else
				{
					// With the flag set but no sources in the response, the node gets an empty
					// dictionary rather than null.
					node.PowerSources = new ObservableDictionary<SystemType, int>();
				}
			}

			return node;
		}

		/// <summary>
		/// Builds communal measure points for a house and links each one to its room and, when the
		/// house has equipment, to its counter and device by id. First throws when a point's
		/// servicing status id is absent from the list, and the cast throws if the factory returns
		/// a different measure point type.
		/// </summary>
		private static CommunalMeasurePoint[] CreateCommunalMeasurePointList(Rallatro.Models.MeasurePoint[] measurePointArray, ServicingStatus.ServicingStatus[] servicingStatusList, House house,
			RallatroServer server)
		{
			var list = new List<CommunalMeasurePoint>();
			foreach (var mp in measurePointArray)
			{
				var measurePoint = (CommunalMeasurePoint)MeasurePointManager.CreateMeasurePointFromInteropObject(mp, servicingStatusList.First(x => x.Id == mp.ServicingStatusId), server);
				// Left null when no room in the house has the point's room id.
				measurePoint.Room = house.Rooms.FirstOrDefault(x => x.Id == measurePoint.RoomId);
				if (house.Equipment != null)
				{
					if (mp.CounterId != null)
					{
						// Ids with no matching equipment leave the counter null.
						measurePoint.Counter = house.Equipment.FirstOrDefault(x => x.Id == mp.CounterId);
					}
					if (mp.DeviceId != null)
					{
						measurePoint.SetDeviceInternal(house.Equipment.FirstOrDefault(x => x.Id == mp.DeviceId), null);
					}
				}
				list.Add(measurePoint);
			}
			return list.ToArray();
		}

		/// <summary>
		/// Converts the server model into the domain object; a null Values array gives an empty
		/// record collection.
		/// </summary>
		private static ContractTemperature ContractTemperatureObjectToContractTemperature(RallatroServer server, Rallatro.Models.ContractTemperature contractTemperatureObject)
		{
			var records = new List<ContractTemperatureRecord>();
			if (contractTemperatureObject.Values != null)
			{
				records.AddRange(contractTemperatureObject.Values.Select(x => new ContractTemperatureRecord(x)));
			}

			return new ContractTemperature(
				contractTemperatureObject.MinTemp,
				contractTemperatureObject.MaxTemp,
				contractTemperatureObject.LowBreakTemp,
				contractTemperatureObject.HighBreakTemp,
				contractTemperatureObject.MinOutdoorTemp,
				contractTemperatureObject.AnalysisType,
				new ContractTemperatureCollection(records));
		}

		/// <summary>
		/// Inverse of ContractTemperatureObjectToContractTemperature. Null Records produce an empty
		/// array, so Values on the returned model is never null.
		/// </summary>
		internal static Rallatro.Models.ContractTemperature ContractTemperatureToContractTemperatureObject(ContractTemperature ct)
		{
			var contractTemperatureObject = new Rallatro.Models.ContractTemperature
			{
				MinTemp = ct.MinTemp,
				MaxTemp = ct.MaxTemp,
				LowBreakTemp = ct.LowBreakTemp,
				HighBreakTemp = ct.HighBreakTemp,
				MinOutdoorTemp = ct.MinOutdoorTemp,
				AnalysisType = ct.AnalysisType
			};

			var records = new List<Rallatro.Models.ContractTemperatureRecord>();
			if (ct.Records != null)
			{
				// Each record is mapped through its Model property, not copied field by field.
				records.AddRange(ct.Records.Select(x => x.Model));
			}

			contractTemperatureObject.Values = records.ToArray();
			return contractTemperatureObject;
		}

		/// <summary>
		/// A null idList means no id filter; an empty one returns an empty array without calling
		/// the server.
		/// </summary>
		private async Task<Node[]> GetListInternalAsync(int? nodeGroupId, IEnumerable<int> idList, NodeInfoFlags flags)
		{
			if (idList != null && (!idList.Any()))
			{
				return new Node[] { };
			}
			var response = await Client.GetNodesList(nodeGroupId?.ToId(), idList, flags).ConfigureAwait(false);
			Inspector[] inspectorList = null;
			if (flags.HasFlag(NodeInfoFlags.Suppliers))
			{
				// As in GetInternalAsync, inspectors are loaded only to resolve supplier
				// contracts.
				inspectorList = await Server.Inspectors.GetListAsync().ConfigureAwait(false);
			}
			return await CreateNodeListFromResponse(response, inspectorList, flags);
		}

		/// <summary>
		/// Builds lookup tables once for the whole list response and then assigns entries to each
		/// node by id. This avoids searching the response arrays once per node. Only the flags
		/// handled here are applied: systems, serviceman, service company, customer, suppliers,
		/// signaling and attributes. Each ToDictionary call throws if the response repeats an id.
		/// </summary>
		private async Task<Node[]> CreateNodeListFromResponse(GetNodeListResponseParameters response, Inspector[] inspectorList, NodeInfoFlags flags)
        {
            // Built regardless of flags, because every node's territory is set below and its
            // TerritoryId must be a key in this table.
            var territories = response.Territories.ToDictionary(x => x.Id, x => new Territory(x, Server));
			Dictionary<int, List<MeasurePoint>> measurePointList = null;
            if (flags.HasFlag(NodeInfoFlags.Systems))
            {
                measurePointList = new Dictionary<int, List<MeasurePoint>>();
                // Sorting before grouping keeps each node's list in OrderNumber order, since
                // points are appended in the sorted sequence.
                Array.Sort(response.MeasurePoints, (x, y) => x.OrderNumber - y.OrderNumber);
                foreach (Rallatro.Models.MeasurePoint mp in response.MeasurePoints)
                {
                    List<MeasurePoint> list;
                    if (measurePointList.ContainsKey(mp.NodeId))
                    {
                        list = measurePointList[mp.NodeId];
                    }
                    else
                    {
                        list = new List<MeasurePoint>();
                        measurePointList.Add(mp.NodeId, list);
                    }

                    // Each point's servicing status is fetched by id, awaited one after another
                    // inside the loop.
                    list.Add(Server.MeasurePoints.CreateMeasurePointFromInteropObject(mp, await Server.ServicingStatus.GetByIdAsync(mp.ServicingStatusId)));
                }
            }

			Dictionary<int, AccountBase> servicemanList = null;
			if (flags.HasFlag(NodeInfoFlags.Serviceman))
			{
				servicemanList = response.Servicemen.ToDictionary(x => x.Id, x => Server.Accounts.AccountBaseObjectToAccountBase(x));
			}

			Dictionary<int, ServiceCompany> serviceCompanyList = null;
			if (flags.HasFlag(NodeInfoFlags.ServiceCompany))
			{
				serviceCompanyList = response.ServiceCompanies.ToDictionary(x => x.Id, x => Server.ServiceCompanies.ServiceCompanyObjectToServiceCompany(x));
			}

			Dictionary<int, Customer> customerList = null;
			if (flags.HasFlag(NodeInfoFlags.Customer))
			{
				customerList = response.Customers.ToDictionary(x => x.Id, x => new Customer(x, Server));
			}

			Dictionary<int, Supplier> supplierList = null;
			if (flags.HasFlag(NodeInfoFlags.Suppliers))
			{
				supplierList = response.Suppliers.ToDictionary(x => x.Id, x => Server.Suppliers.CreateSupplierFromInteropObject(x));
			}

			var nodes = new Node[response.Nodes.Length];
            for(int i = 0; i < response.Nodes.Length; i++)
            {
                var node = CreateNodeFromInteropObject(response.Nodes[i]);
                // A territory id missing from the response makes the dictionary indexer throw.
                node.SetTerritoryInternal(territories[response.Nodes[i].TerritoryId]);

                if (measurePointList != null)
                {
                    if (measurePointList.ContainsKey(node.Id))
                    {
                        node.Systems = new NodeSytemsInformation(node, measurePointList[node.Id].ToArray());
                    }
                    else
                    {
                        // A node with no measure points in the response still gets an empty
                        // systems object, so Systems is not null when the flag was requested.
                        node.Systems = new NodeSytemsInformation(node);
                    }
                }

				if (servicemanList != null)
				{
					// Both a null serviceman id and an id absent from the table give a null
					// serviceman.
					if (response.Nodes[i].ServicemanId != null)
					{
						if (servicemanList.ContainsKey(response.Nodes[i].ServicemanId.Value))
						{
							node.SetServicemanInternal(servicemanList[response.Nodes[i].ServicemanId.Value]);
						}
						else
						{
							node.SetServicemanInternal(null);
						}
					}
					else
					{
						node.SetServicemanInternal(null);
					}
				}

				if (serviceCompanyList != null)
				{
					if (response.Nodes[i].ServiceCompanyId != null)
					{
						// Unlike the serviceman branch, the id is read without ContainsKey, so it
						// must be in the table or the indexer throws.
						node.SetServiceCompanyInternal(serviceCompanyList[response.Nodes[i].ServiceCompanyId.Value]);
					}
					else
					{
						node.SetServiceCompanyInternal(null);
					}
				}

				if (customerList != null)
				{
					if (response.Nodes[i].CustomerId != null)
					{
						node.SetCustomerInternal(customerList[response.Nodes[i].CustomerId.Value]);
					}
					else
					{
						node.SetCustomerInternal(null);
					}
				}

				if (supplierList != null)
				{
					node.Suppliers = new NodeSuppliersInformation(node);
					// Contracts are filtered from the shared response array by node id; an empty
					// supplier collection remains when none match.
					foreach (var ns in response.NodeSuppliers.Where(ns => ns.NodeId == node.Id))
					{
						node.Suppliers.SetSupplierInternal(ns.SystemType, ns.SupplierId != null ? supplierList[ns.SupplierId.Value] : null,
							ns.ContractNumber, ns.ContractDate, inspectorList?.FirstOrDefault(x => x.Id == ns.InspectorId));
					}
				}

				if (flags.HasFlag(NodeInfoFlags.Signaling))
				{
					// Signals are taken from the shared response array by node id, so a node with
					// no signals gets an empty collection.
					node.Signaling = new NodeSignalCollection(node, response.Signaling.Where(s => s.NodeId == node.Id).Select(s => new NodeSignal(s.Id, s.SignalTitle, s.CurrentState, node)));
				}

				if (flags.HasFlag(NodeInfoFlags.Attributes))
				{
					node.Attributes = new NodeAttributeCollection(node, response.Nodes[i].Attributes);
				}

				nodes[i] = node;
          }

            return nodes;
        }

		[System.Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
		public Node[] __CreateNodeArrayInternal(Rallatro.Models.Node[] nodes)
		{
            // Converts a plain array of node models without any optional details.
            return this.NodeObjectArrayToNodeArray(nodes);
        }

		internal Node CreateNodeFromInteropObject(Rallatro.Models.Node nodeObject)
        {
            return CreateNodeFromInteropObject(nodeObject, this.Server);
        }

        /// <summary>
        /// Picks the Node subclass from the model's type: a plain Node, a House or a PowerSource.
        /// Any other value throws ArgumentOutOfRangeException, and a null model throws
        /// ArgumentNullException.
        /// </summary>
        internal static Node CreateNodeFromInteropObject(Rallatro.Models.Node nodeObject, RallatroServer server)
        {
            if (nodeObject == null)
            {
                throw new ArgumentNullException(nameof(nodeObject));
            }

            Node node;
            switch (nodeObject.Type)
            {
                case NodeType.Node:
                    node = new Node(nodeObject, server);
                    break;
                case NodeType.House:
                    node = new House(nodeObject, server);
                    break;
                case NodeType.PowerSource:
                    node = new PowerSource(nodeObject, server);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Rallatro.Models.Node.Type), nodeObject.Type, "Неизвестный тип объекта учёта.");
            }
            return node;
        }

        internal Node[] NodeObjectArrayToNodeArray(Rallatro.Models.Node[] nodes)
        {
            // The result has the same length and order as the input.
            var result = new Node[nodes.Length];
            for(int i = 0; i < nodes.Length; i++)
            {
                result[i] = CreateNodeFromInteropObject(nodes[i], this.Server);
            }

            return result;
        }

        /// <summary>
        /// Explicit interface implementation; it returns the same node as GetByIdAsync(id) with no
        /// extra flags, typed as INode.
        /// </summary>
        async Task<INode> INodeManager.GetByIdAsync(int id)
		{
			return await GetByIdAsync(id);
		}

		/// <summary>
		/// Возвращает объект учета.
		/// </summary>
		/// <param name="id">Идентификатор объекта учета.</param>
		/// <returns></returns>
		public Node GetById(int id)
		{
			// Blocks the calling thread until the load finishes. GetResult rethrows the original
			// exception rather than an AggregateException.
			return GetByIdAsync(id).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает объект учета.
		/// </summary>
		/// <param name="id">Идентификатор объекта учета.</param>
		/// <param name="flags">Флаги, определяющие загружаемую информацию о объекте.</param>
		/// <returns></returns>
		public Node GetById(int id, NodeInfoFlags flags)
		{
			return GetByIdAsync(id, flags).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает объект учета.
		/// </summary>
		/// <param name="number">Номер объекта учета.</param>
		/// <param name="flags">Флаги, определяющие загружаемую информацию о объекте.</param>
		/// <returns></returns>
		public Node GetByNumber(int number, NodeInfoFlags flags)
		{
			return GetByNumberAsync(number, flags).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Sorts the response points in place by OrderNumber, builds a measure point for each one
		/// and links it back to the node. For example, order numbers 3, 1, 2 give points in the
		/// order 1, 2, 3. First throws when a point's servicing status id is not in the list, and
		/// the cast throws for any type other than RegularMeasurePoint.
		/// </summary>
		private static MeasurePoint[] CreateMeasurePointListOrdered(Node node, Rallatro.Models.MeasurePoint[] measurePoints, Rallatro.Core.ServicingStatus.ServicingStatus[] servicingStatuseList, RallatroServer server)
		{
			if (node == null)
			{
				throw new ArgumentNullException(nameof(node));
			}
			if (measurePoints == null)
			{
				throw new ArgumentNullException(nameof(measurePoints));
			}
			if (servicingStatuseList == null)
			{
				throw new ArgumentNullException(nameof(servicingStatuseList));
			}
			if (server == null)
			{
				throw new ArgumentNullException(nameof(server));
			}

			Array.Sort(measurePoints, (x, y) => x.OrderNumber - y.OrderNumber);
			var result = new MeasurePoint[measurePoints.Length];
			for (int i = 0; i < measurePoints.Length; i++)
			{
				var mp = server.MeasurePoints.CreateMeasurePointFromInteropObject(measurePoints[i],
					servicingStatuseList.First(x => x.Id == measurePoints[i].ServicingStatusId));

				((RegularMeasurePoint)mp).SetNode(node);
				result[i] = mp;
			}
			return result;
		}

		/// <summary>
		/// Возвращает список неинициализированных объектов учета.
		/// </summary>
		/// <returns></returns>
		public Node[] GetList()
		{
			// Loads every node with no optional details, blocking until the server responds.
			return GetListAsync().GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает список объектов учета.
		/// </summary>
		/// <param name="flags">Флаги, определяющие загружаемую информацию об объектах.</param>
		/// <returns></returns>
		public Node[] GetList(NodeInfoFlags flags)
		{
			return GetListAsync(flags).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает список объектов учета, принадлежащих группе учета.
		/// </summary>
		/// <param name="nodeGroupId">Идентификатор группы учета.</param>
		/// <returns></returns>
		public Node[] GetList(int nodeGroupId)
		{
			return GetListAsync(nodeGroupId).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает список объектов учета, принадлежащих группе учета.
		/// </summary>
		/// <param name="nodeGroupId">Идентификатор группы учета. Передайте null, для загрузки объектов без группы.</param>
		/// <param name="flags">Флаги, определяющие загружаемую информацию об объектах.</param>
		/// <returns></returns>
		public Node[] GetList(int? nodeGroupId, NodeInfoFlags flags)
		{
			// Blocks on GetListAsync with the same group and flags.
			return GetListAsync(nodeGroupId, flags).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает список объектов учета.
		/// </summary>
		/// <param name="idList">Идентификаторы объектов.</param>
		/// <returns></returns>
		public Task<Node[]> GetListAsync(IEnumerable<int> idList)
		{
			// An empty idList returns an empty array without a server call.
			return GetListInternalAsync(null, idList, NodeInfoFlags.None);
		}

		/// <summary>
		/// Возвращает список объектов учета.
		/// </summary>
		/// <param name="idList">Идентификаторы объектов.</param>
		/// <param name="flags">Флаги, определяющие загружаемую информацию об объектах.</param>
		/// <returns></returns>
		public Task<Node[]> GetListAsync(IEnumerable<int> idList, NodeInfoFlags flags)
		{
			return GetListInternalAsync(null, idList, flags);
		}

		/// <summary>
		/// Возвращает список неинициализированных объектов учета.
		/// </summary>
		/// <returns></returns>
		public Task<Node[]> GetListAsync()
		{
			// Passes no group and no id filter, with no optional details.
			return GetListInternalAsync(null, null, NodeInfoFlags.None);
		}

		/// <summary>
		/// Возвращает список объектов учета, принадлежащих группе учета.
		/// </summary>
		/// <param name="nodeGroupId">Идентификатор группы учета.</param>
		/// <returns></returns>
		public Task<Node[]> GetListAsync(int nodeGroupId)
		{
			return GetListInternalAsync(nodeGroupId, null, NodeInfoFlags.None);
		}

		/// <summary>
		/// Возвращает список объектов учета.
		/// </summary>
		/// <param name="flags">Флаги, определяющие загружаемую информацию об объектах.</param>
		/// <returns></returns>
		public Task<Node[]> GetListAsync(NodeInfoFlags flags)
		{
			return GetListInternalAsync(null, null, flags);
		}

		/// <summary>
		/// Возвращает список объектов учета, принадлежащих группе учета.
		/// </summary>
		/// <param name="nodeGroupId">Идентификатор группы учета. Передайте null, для загрузки объектов без группы.</param>
		/// <param name="flags">Флаги, определяющие загружаемую информацию об объектах.</param>
		/// <returns></returns>
		public Task<Node[]> GetListAsync(int? nodeGroupId, NodeInfoFlags flags)
		{
			// The group id is passed through unchanged, including null, and no id filter is
			// applied.
			return GetListInternalAsync(nodeGroupId, null, flags);
		}
	}
}
