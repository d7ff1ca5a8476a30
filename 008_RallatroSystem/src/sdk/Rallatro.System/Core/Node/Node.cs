using Rallatro.Administration;
using Rallatro.Analysis;
using Rallatro.Analysis.Nodes;
using Rallatro.Core.Nodes;
using Rallatro.Core.Nodes.ContractConsumption;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Divisions;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Core;
using Rallatro.Http.Inventory;
using Rallatro.Interop;
using Rallatro.Inventory.Files;
using Rallatro.Models;
using Rallatro.Models.ServerInterop.Inventory.Files;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using File = Rallatro.Inventory.Files.File;
using NodeContractConsumption = Rallatro.Core.Nodes.ContractConsumption.NodeContractConsumption;
using Incident = Rallatro.Diag.Incident;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект учета.
	/// </summary>
	public class Node : EditableRecord, INode, IUniqueObject, IIncidentContainer, IDivisionMember
	{
		/// <summary>
		/// Максимальное количество точек учета на одну лицензию.
		/// </summary>
		public static readonly int MaxMeasurePointsCountPerLicense = 10;
		/// <summary>
		/// Максимальная длина наименования.
		/// </summary>
		public const int MaxTitleLength = 150;
		/// <summary>
		/// Максимальная длина адреса.
		/// </summary>
		public const int MaxAddressLength = 100;
		/// <summary>
		/// Максимальная длина комментария.
		/// </summary>
		public const int MaxCommentLength = 1000;
		/// <summary>
		/// Максимальная длина ФИО.
		/// </summary>
		public const int MaxResponsibleNameLength = 100;
		/// <summary>
		/// Максимальная длина телефона.
		/// </summary>
		public const int MaxResponsiblePhoneLength = 25;

		private Customer customer;
		private AccountBase serviceman;
		private ServiceCompany serviceCompany;
		protected Territory territory;

		private bool geoLocationChanged;

		private NodeSytemsInformation systems;
		private NodeGroupCollection nodeGroups;
		private NodeReportCollection reports;
		private BalanceFormulaCollection balanceFormulae;
		private DiagSettingCollection diagSettings;
		private UserDiagSettingsCollection userDiagSettings;
		private NodeSuppliersInformation suppliers;
		private NodeEquipmentCollection equipment;
		private NodeSignalCollection signaling;
		private ContractTemperature contractTemperature;
		private NodeAttributeCollection attributes;
		private PollConnectionCollection pollConnections;
		private ObservableDictionary<SystemType, int> _powerSources;
		private NodeContractConsumption _contractConsumption;
		private NodeContractConsumption _consumptionLimit;

		/// <summary>
		/// Возвращает признак того, что объект учета или его части были изменены.
		/// </summary>
		public override bool IsModified =>
			base.IsModified
			|| systems != null && systems.IsModified
			|| nodeGroups != null && NodeGroups.IsModified
			|| diagSettings != null && diagSettings.IsModified
			|| balanceFormulae != null && balanceFormulae.IsModified
			|| reports != null && reports.IsModified
			|| suppliers != null && suppliers.IsModified
			|| equipment != null && equipment.IsModified
			|| signaling != null && signaling.IsModified
			|| attributes != null && attributes.IsModified
			|| contractTemperature != null && contractTemperature.IsModified
			|| userDiagSettings?.IsModified == true
			|| FileParameters?.IsModified == true
			|| ConsumptionLimit?.IsModified == true
			|| ContractConsumption?.IsModified == true;

		/// <summary>
		/// Сбрасывает признак изменения объекта учета и его частей.
		/// </summary>
		protected override void SetUnmodified()
		{
			base.SetUnmodified();

			if (systems != null)
				systems.SetUnmodified();

			if (nodeGroups != null)
				nodeGroups.SetUnmodified();

			if (diagSettings != null)
				diagSettings.SetUnmodified();

			if (balanceFormulae != null)
				balanceFormulae.SetUnmodified();

			if (reports != null)
				reports.SetUnmodified();

			if (suppliers != null)
				suppliers.SetUnmodified();

			if (equipment != null)
				equipment.SetUnmodified();

			if (signaling != null)
				signaling.SetUnmodified();

			if (contractTemperature != null)
				contractTemperature.SetUnmodified();

			if (attributes != null)
				attributes.SetUnmodified();

			FileParameters?.SetUnmodified();
			userDiagSettings?.SetUnmodified();
			ConsumptionLimit?.SetUnmodified();
			ContractConsumption?.SetUnmodified();
		}

		/// <summary>
		/// Возвращает модель объекта.
		/// </summary>
		internal Models.Node model { get; set; }

		/// <summary>
		/// Возвращает идентификатор пульта диспетчеризации, к которому привязан данный объект учета.
		/// </summary>
		public int? DivisionId => model.DivisionId;

		/// <summary>
		/// Возвращает или задает количество лицензий.
		/// </summary>
		public byte LicenseCount
		{
			// A byte allows 1 to 255 licenses. Zero is rejected.
			get { return model.LicenseCount; }
			set
			{
				EnsureNotDeleted();
				if (value < 1)
					throw new ArgumentException("Количество лицензий не может быть меньше 1.", nameof(value));
				model.LicenseCount = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает или задает наименование объекта.
		/// </summary>
		public string Title
		{
			get { return model.Title; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				// Whitespace-only titles pass. Only the empty string is rejected.
				if (value.Length == 0)
					ThrowHelper.ThrowEmptyValueException(nameof(value));
				if (value.Length > MaxTitleLength)
					throw new ArgumentException($"Длина наименования не может превышать {MaxTitleLength} символов.", nameof(value));

				model.Title = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает полное наименование объекта (наименование + адрес).
		/// </summary>
		public string FullTitle => Title + " - " + Address;
		/// <summary>
		/// Возвращает или задает уникальный номер объекта в рамках организации.
		/// </summary>
		public int Number
		{
			get { return model.Number; }
			set
			{
				EnsureNotDeleted();
				model.Number = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает или задает адрес объекта.
		/// </summary>
		public string Address
		{
			get { return model.Address; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				// Empty addresses are allowed. Only null and lengths over 100 are rejected.
				if (value.Length > MaxAddressLength)
					throw new ArgumentException($"Длина адреса не может превышать {MaxAddressLength} символов.", nameof(value));

				model.Address = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает полный адрес с учетом местоположения.
		/// </summary>
		public string FullAddress
		{
			get
			{
				// The territory name is placed before the address only for real place names. The
				// two literal names skipped here are the "current location" entry and those
				// starting with "time zone". Territory "X" with address "Y" gives "X, Y".
				if (territory != null && territory.Name != "Текущее расположение" && !territory.Name.StartsWith("Часовой пояс"))
					return territory.Name + ", " + Address;
				return Address;
			}
		}
		/// <summary>
		/// Возвращает или задает комментарий.
		/// </summary>
		public string Comment
		{
			get { return model.Comment; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				if (value.Length > MaxCommentLength)
					throw new ArgumentException($"Длина комментария не может превышать {MaxCommentLength} символов.", nameof(value));

				model.Comment = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает или задает ФИО ответственного лица на объекте.
		/// </summary>
		public string ResponsibleName
		{
			get { return model.ResponsibleName; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				if (value.Length > MaxResponsibleNameLength)
					throw new ArgumentException($"Длина ФИО ответственного лица не может превышать {MaxResponsibleNameLength} символов.", nameof(value));

				model.ResponsibleName = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает или задает телефон ответственного лица на объекте.
		/// </summary>
		public string ResponsiblePhone
		{
			get { return model.ResponsiblePhone; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				if (value.Length > MaxResponsiblePhoneLength)
					throw new ArgumentException($"Длина телефона ответственного лица не может превышать {MaxResponsiblePhoneLength} символов.", nameof(value));

				model.ResponsiblePhone = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает или задает расчетную температуру холодной воды в летний период.
		/// </summary>
		public float ColdWaterSummerTemp
		{
			get { return model.ColdWaterSummerTemp; }
			set
			{
				model.ColdWaterSummerTemp = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает или задает расчетную температуру холодной воды в зимний период.
		/// </summary>
		public float ColdWaterWinterTemp
		{
			get { return model.ColdWaterWinterTemp; }
			set
			{
				model.ColdWaterWinterTemp = value;
				SetModified();
			}
		}
		/// <summary>
		/// Возвращает или задает режим отопительного сезона объекта.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">Прозошло обращение к значению записи, которая уже создана на сервере.</exception>
		public Season Season
		{
			get { return model.IsHeatingSeason ? Season.Winter : Season.Summer; }
			set
			{
				// The season can be set only before creation. Later changes go through
				// SetHeatingSeason. This setter does not call SetModified.
				if (!IsNewRecord)
					throw new InvalidOperationException("Задать режим работы можно только при создании объекта учёта.");
				model.IsHeatingSeason = value == Season.Winter;
			}
		}
		/// <summary>
		/// Возвращает или задает идентификатор ФИАС.
		/// </summary>
		public Guid? FiasId
		{
			get { return model.FiasId; }
			set
			{
				model.FiasId = value;
				SetModified(nameof(FiasId));
			}
		}

		/// <summary>
		/// Возвращает тип объекта учета.
		/// </summary>
		public virtual NodeType Type => NodeType.Node;
		/// <summary>
		/// Возвращает гео-позицию объекта учета.
		/// </summary>
		public GeoLocation GeoLocation
		{
			get { return model.GeoLocation; }
			set
			{
				model.GeoLocation = value;
				// Marks the location as set on this instance. SaveParamsAll checks this mark.
				geoLocationChanged = true;
				SetModified(nameof(GeoLocation));
			}
		}
		/// <summary>
		/// Возвращает состояние объекта учета.
		/// </summary>
		public NodeState State { get; private set; }

		internal int? CustomerId => model.CustomerId;

		/// <summary>
		/// Возвращает или задает информацию о клиенте.
		/// </summary>
		public Customer Customer
		{
			get { return customer; }
			set
			{
				SetCustomerInternal(value);
				SetModified();
			}
		}
		/// <summary>
		/// Used both by the public setter and when loading from the server. It marks the info as
		/// available without marking the node modified. A null customer clears CustomerId.
		/// </summary>
		internal void SetCustomerInternal(Customer customer)
		{
			this.customer = customer;
			AvailableInfo |= NodeInfoFlags.Customer;
			model.CustomerId = customer?.Id;
		}

		/// <summary>
		/// Возвращает или задает лицо, ответственное за объект учета.
		/// </summary>
		public AccountBase Serviceman
		{
			get { return serviceman; }
			set
			{
				SetServicemanInternal(value);
				SetModified();
			}
		}
		internal void SetServicemanInternal(AccountBase serviceman)
		{
			this.serviceman = serviceman;
			AvailableInfo |= NodeInfoFlags.Serviceman;
			model.ServicemanId = serviceman?.Id;
		}
		/// <summary>
		/// Возвращает или задает организацию ответственную за объект учета.
		/// </summary>
		public ServiceCompany ServiceCompany
		{
			get { return serviceCompany; }
			set
			{
				SetServiceCompanyInternal(value);
				SetModified(nameof(ServiceCompany));
			}
		}
		internal void SetServiceCompanyInternal(ServiceCompany serviceCompany)
		{
			this.serviceCompany = serviceCompany;
			AvailableInfo |= NodeInfoFlags.ServiceCompany;
			model.ServiceCompanyId = serviceCompany?.Id;
		}
		/// <summary>
		/// Возвращает или задает часовой пояс объекта учета.
		/// </summary>
		public Territory Territory
		{
			get { return territory; }
			set
			{
				SetTerritoryInternal(value);
				SetModified(nameof(Territory));
			}
		}
		/// <summary>
		/// A null territory is rejected. Unlike the other links, the territory has no AvailableInfo
		/// flag.
		/// </summary>
		internal void SetTerritoryInternal(Territory territory)
		{
			this.territory = territory ?? throw new ArgumentNullException(nameof(territory));
			model.TerritoryId = territory.Id;
		}

		/// <summary>
		/// Возвращает информацию о системах объекта учета.
		/// </summary>
		public NodeSytemsInformation Systems
		{
			get { return systems; }
			internal set
			{
				// A nested change to the systems reaches the node only through this subscription.
				systems = value ?? throw new ArgumentNullException(nameof(value));
				AvailableInfo |= NodeInfoFlags.Systems;
				systems.PropertyChanged += Systems_PropertyChanged;
			}
		}

		private void Systems_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only changes of IsModified are forwarded. Other property notifications from the
			// systems are ignored.
			if (e.PropertyName != nameof(IsModified))
				return;

			SetModified(nameof(Systems));
		}

		/// <summary>
		/// Возвращает информацию о группах объекта учета.
		/// </summary>
		public NodeGroupCollection NodeGroups
		{
			get { return nodeGroups; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				nodeGroups = value;
				AvailableInfo |= NodeInfoFlags.NodeGroups;
			}
		}
		/// <summary>
		/// Возвращает коллекцию, которая содержит информацию о формах отчетности объекта учета.
		/// </summary>
		public NodeReportCollection Reports
		{
			get { return reports; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				reports = value;
				AvailableInfo |= NodeInfoFlags.Reports;
			}
		}
		/// <summary>
		/// Возвращает информацию о формулах баланса объекта учета.
		/// </summary>
		public BalanceFormulaCollection BalanceFormulae
		{
			get { return balanceFormulae; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				balanceFormulae = value;
				AvailableInfo |= NodeInfoFlags.BalanceFormulae;
			}
		}
		/// <summary>
		/// Возвращает информацию об ошибках и допусках параметров объекта учета.
		/// </summary>
		public DiagSettingCollection DiagSettings
		{
			get { return diagSettings; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				diagSettings = value;
				AvailableInfo |= NodeInfoFlags.DiagSettings;
			}
		}
		/// <summary>
		/// Возвращает информацию по определенным пользователем ошибкам и допускам параметров объекта учета.
		/// </summary>
		public UserDiagSettingsCollection UserDiagSettings
		{
			get { return userDiagSettings; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				userDiagSettings = value;
				AvailableInfo |= NodeInfoFlags.UserDiagSettings;
			}
		}
		/// <summary>
		/// Возвращает информацию о поставщиках объекта учета.
		/// </summary>
		public NodeSuppliersInformation Suppliers
		{
			get { return suppliers; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				suppliers = value;
				AvailableInfo |= NodeInfoFlags.Suppliers;
			}
		}
		/// <summary>
		/// Возвращает оборудование, привязанное к объекту учета.
		/// </summary>
		public NodeEquipmentCollection Equipment
		{
			get { return equipment; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				equipment = value;
				AvailableInfo |= NodeInfoFlags.Equipment;
			}
		}
		/// <summary>
		/// Возвращает информацию о сигнализации объекта учета.
		/// </summary>
		public NodeSignalCollection Signaling
		{
			get { return signaling; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				signaling = value;
				AvailableInfo |= NodeInfoFlags.Signaling;
			}
		}
		/// <summary>
		/// Возвращает договорной температурный график тепловой энергии на объекте учета.
		/// </summary>
		public ContractTemperature ContractTemperature
		{
			get { return contractTemperature; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				contractTemperature = value;
				AvailableInfo |= NodeInfoFlags.ContractTemperature;
			}
		}
		/// <summary>
		/// Возвращает информацию о дополнительных атрибутах.
		/// </summary>
		public NodeAttributeCollection Attributes
		{
			get { return attributes; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				attributes = value;
				AvailableInfo |= NodeInfoFlags.Attributes;
			}
		}
		/// <summary>
		/// Коллекция подключений для опроса.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"><paramref name="value"/> - ссылка NULL.</exception>
		public PollConnectionCollection PollConnections
		{
			get { return pollConnections; }
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				pollConnections = value;
				// Every assignment subscribes the new collection, so any change to connections
				// marks the node modified.
				pollConnections.Changed += (sender, e) => SetModified();
				AvailableInfo |= NodeInfoFlags.PollConnections;
			}
		}

		/// <summary>
		/// Возвращает или задает немодифицируемый объект, содержащий информацию об источниках питания на объекте учета, 
		/// <see cref="ObservableDictionary{K,V}"/>.
		/// Ключ - <see cref="SystemType"/>, 
		/// Значение - ID объекта учета, который предоставляет питание на соответствующую систему.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"><paramref name="value"/> - ссылка NULL.</exception>
		public ObservableDictionary<SystemType, int> PowerSources
		{
			get { return _powerSources; }
			internal set
			{
				_powerSources = value ?? throw new ArgumentNullException(nameof(value));
				// Any property change of the dictionary marks the node modified.
				_powerSources.PropertyChanged += (s, e) => SetModified();
				AvailableInfo |= NodeInfoFlags.PowerSources;
			}
		}
		/// <summary>
		/// Возвращает или задает запрет расчетов по данным теплоисточника по умолчанию.
		/// </summary>
		public bool UseHeatSourceParameters
		{
			get { return model.UseHeatSourceParameters; }
			set
			{
				model.UseHeatSourceParameters = value;
				SetModified(nameof(UseHeatSourceParameters));
			}
		}
		/// <summary>
		/// Null until a file method creates it. IsModified and SetUnmodified tolerate null.
		/// </summary>
		internal NodeFileParameters FileParameters { get; set; }

		/// <summary>
		/// Возвращает информацию о том, какие части объекта инициализированы.
		/// </summary>
		public NodeInfoFlags AvailableInfo { get; protected set; }

		/// <summary>
		/// Возвращает договорное потребление тепловой энергии по объекту учета.
		/// </summary>
		public NodeContractConsumption ContractConsumption
		{
			get { return _contractConsumption; }
			internal set
			{
				_contractConsumption = value ?? throw new ArgumentNullException(nameof(value));
				AvailableInfo |= NodeInfoFlags.ContractConsumption;
			}
		}

		/// <summary>
		/// Возвращает лимит потребления тепловой энергии по объекту учета.
		/// </summary>
		public NodeContractConsumption ConsumptionLimit
		{
			get { return _consumptionLimit; }
			internal set
			{
				_consumptionLimit = value ?? throw new ArgumentNullException(nameof(value));
				// Both consumption objects share the ContractConsumption flag. SetNodeProperties
				// always replaces them together.
				AvailableInfo |= NodeInfoFlags.ContractConsumption;
			}
		}

		/// <summary>
		/// Инициализация экземпляра класса.
		/// </summary>
		internal Node(string title, string address, RallatroServer server)
			: base(server)
		{
			// The default territory is taken before the model is built, because the model needs
			// its Id.
			territory = server.Territories.DefaultTerritory;

			model = new Models.Node
			{
				LicenseCount = 1,
				TerritoryId = territory.Id,
				Address = address,
				Comment = string.Empty,
				ResponsibleName = string.Empty,
				ResponsiblePhone = string.Empty
			};

			// Title goes through its setter after the model exists, so the null, empty and length
			// checks apply to a new node.
			Title = title;

			// For a new node, customer, serviceman, service company and power sources count as
			// loaded even while they are null. A save then sends them as they stand, null
			// included.
			AvailableInfo |=
				NodeInfoFlags.Customer |
				NodeInfoFlags.Serviceman |
				NodeInfoFlags.ServiceCompany |
				NodeInfoFlags.PowerSources;

			Attributes = new NodeAttributeCollection(this);
			Systems = new NodeSytemsInformation(this);
			NodeGroups = new NodeGroupCollection(this);
			BalanceFormulae = new BalanceFormulaCollection();
			DiagSettings = new DiagSettingCollection();
			Reports = new NodeReportCollection(this);
			Suppliers = new NodeSuppliersInformation(this);
			Equipment = new NodeEquipmentCollection(this);
			Signaling = new NodeSignalCollection(this);
			ContractTemperature = new ContractTemperature();
			PollConnections = new PollConnectionCollection(this);
			ContractConsumption = new NodeContractConsumption();
			ConsumptionLimit = new NodeContractConsumption();
			PowerSources = new ObservableDictionary<SystemType, int>();

			// A new node starts out modified, so it is saved even when nothing else is changed.
			SetModified();
		}

		/// <summary>
		/// A node built from a model has no parts loaded. AvailableInfo is empty and the collection
		/// properties stay null until Refresh or SetNodeProperties fills them.
		/// </summary>
		internal Node(Models.Node model, RallatroServer server)
			: base(model.Id, server)
		{
			this.model = model ?? throw new ArgumentNullException(nameof(model));
			State = model.State;
		}

		/// <summary>
		/// Возвращает строковое представление объекта.
		/// </summary>
		public override string ToString()
		{
			return Title;
		}
		/// <summary>
		/// Обновляет (загружает заново) только указанную информацию об объекте из базы данных.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">Объект учета удален или нет соединения с сервером.</exception>
		/// <exception cref="System.InvalidOperationException">В данный момент объект находится в состоянии ожидания расчетного потребления по схеме коммерческого учета.</exception>
		/// <exception cref="System.InvalidOperationException">Объект учета удален или больше недоступен для данной учетной записи.</exception>
		/// <exception cref="Rallatro.NotAuthenticatedException">Текущая учетная запись не аутентифицирована.</exception>
		public virtual void Refresh(NodeInfoFlags flags)
		{
			RefreshAsync(flags).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Обновляет (загружает заново) только указанную информацию об объекте из базы данных.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">Объект учета удален или нет соединения с сервером.</exception>
		/// <exception cref="System.InvalidOperationException">В данный момент объект находится в состоянии ожидания расчетного потребления по схеме коммерческого учета.</exception>
		/// <exception cref="System.InvalidOperationException">Объект учета удален или больше недоступен для данной учетной записи.</exception>
		/// <exception cref="Rallatro.NotAuthenticatedException">Текущая учетная запись не аутентифицирована.</exception>
		public virtual async Task RefreshAsync(NodeInfoFlags flags)
		{
			EnsureNotDeleted();
			EnsureCreated();

			// Loads a separate copy holding only the flagged parts, then copies those parts onto
			// this instance.
			Node node = await Server.Nodes.GetByIdAsync(Id, flags).ConfigureAwait(false);
			SetNodeProperties(flags, node);
		}

		protected void SetNodeProperties(NodeInfoFlags flags, Node node)
		{
			// A null result means the node is gone or not visible to this account.
			if (node == null)
				throw new InvalidOperationException("Объект учета удален или больше недоступен для данной учетной записи.");

			// Territory and State are copied whatever the flags say. Only the flagged parts are
			// replaced. The model itself is never swapped, so Title, Address, temperatures and
			// other model-backed values keep their local contents after a refresh.
			territory = node.territory;
			State = node.State;

			if (flags.HasFlag(NodeInfoFlags.Customer))
				SetCustomerInternal(node.Customer);

			if (flags.HasFlag(NodeInfoFlags.Serviceman))
				SetServicemanInternal(node.Serviceman);

			if (flags.HasFlag(NodeInfoFlags.ServiceCompany))
				SetServiceCompanyInternal(node.ServiceCompany);

			if (flags.HasFlag(NodeInfoFlags.Systems))
				Systems = node.systems;

			if (flags.HasFlag(NodeInfoFlags.Suppliers))
				Suppliers = node.suppliers;

			if (flags.HasFlag(NodeInfoFlags.NodeGroups))
				NodeGroups = node.nodeGroups;

			if (flags.HasFlag(NodeInfoFlags.BalanceFormulae))
				BalanceFormulae = node.balanceFormulae;

			if (flags.HasFlag(NodeInfoFlags.DiagSettings))
				DiagSettings = node.diagSettings;

			if (flags.HasFlag(NodeInfoFlags.Reports))
				Reports = node.reports;

			if (flags.HasFlag(NodeInfoFlags.Equipment))
				Equipment = node.equipment;

			if (flags.HasFlag(NodeInfoFlags.ContractTemperature))
				ContractTemperature = node.contractTemperature;

			if (flags.HasFlag(NodeInfoFlags.Signaling))
				Signaling = node.signaling;

			if (flags.HasFlag(NodeInfoFlags.Attributes))
				Attributes = node.attributes;

			if (flags.HasFlag(NodeInfoFlags.PollConnections))
				PollConnections = node.pollConnections;

			if (flags.HasFlag(NodeInfoFlags.UserDiagSettings))
				UserDiagSettings = node.userDiagSettings;

			if (flags.HasFlag(NodeInfoFlags.ContractConsumption))
			{
				ContractConsumption = node.ContractConsumption;
				ConsumptionLimit = node.ConsumptionLimit;
			}
			if (flags.HasFlag(NodeInfoFlags.PowerSources))
				PowerSources = node.PowerSources;
		}

		/// <summary>
		/// Full saving needs EditNode. Without it, only an existing record can be saved, and only
		/// in parts: equipment under EditEquipment and the responsible person under
		/// EditResponsiblePerson. A new record without EditNode, or an existing one with none of
		/// these rights, leaves response null and ends in PermissionDeniedException. When both
		/// partial rights are held, both requests run and the responsible-person response is the
		/// one returned.
		/// </summary>
		protected override async Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			// Options of any type other than SaveNodeOptions become null here, so every later
			// options?. lookup falls back to its default: Force false, no explicit equipment,
			// connections or reports.
			var nodeOptions = options as SaveNodeOptions;

			BaseSaveResponseParameters response = null;
			if (Server.IsPermissionGranted(AccessRight.EditNode))
			{
				response = await SaveNode(nodeOptions).ConfigureAwait(false);
			}
			else if (!IsNewRecord)
			{
				if (Server.IsPermissionGranted(AccessRight.EditEquipment))
				{
					response = await SaveNodeEquipment(nodeOptions).ConfigureAwait(false);
				}

				if (Server.IsPermissionGranted(AccessRight.EditResponsiblePerson))
				{
					response = await new NodesClient(Client)
						.UpdateResponsiblePersonAsync(Id, ResponsibleName, ResponsiblePhone);
				}
			}

			if (response == null)
			{
				throw new PermissionDeniedException("Редактирование объектов учета запрещено для текущего пользователя.");
			}

			return response;
		}

		private async Task<BaseSaveResponseParameters> SaveNode(SaveNodeOptions saveNodeParam)
		{
			var saveNodeParams = SaveParamsAll(saveNodeParam);

			var nodesApi = new NodesClient(Client);
			// IsNewRecord picks create or update, and Force defaults to false when no options are
			// given. The calls after this one address result.Id, the id the server returned,
			// rather than Id.
			SaveNodeResponseParameters result = await (IsNewRecord
				? nodesApi.CreateAsync(saveNodeParams)
				: nodesApi.UpdateAsync(Id, saveNodeParam?.Force ?? false, saveNodeParams)).ConfigureAwait(false);

			// User diagnostic settings go in a separate request, and only when they were loaded
			// and changed.
			if (AvailableInfo.HasFlag(NodeInfoFlags.UserDiagSettings) && UserDiagSettings.IsModified)
				await SaveUserDiagSettings();

			// Connections are sent when the collection was loaded or the options give an explicit
			// list. The explicit list wins, so a loaded PollConnections is only read when
			// Connections is null. When neither is present, no connection request is made.
			if (AvailableInfo.HasFlag(NodeInfoFlags.PollConnections)
				|| saveNodeParam?.Connections != null)
				await new EquipmentClient(Client).SetNodeConnectionsAsync(result.Id, saveNodeParam?.Force,
					saveNodeParam?.Connections ?? PollConnections.Select(x => x.Model));

			// Contract and limit values go out last, in their own request, after the node request
			// has returned its id.
			await SaveContractAndLimits(result.Id).ConfigureAwait(false);

			return result;
		}

		private async Task<BaseSaveResponseParameters> SaveNodeEquipment(SaveNodeOptions saveNodeParam)
		{
			var nodesApi = new NodesClient(Client);
			EditNodeEquipmentRequest saveNodeParams = SaveParamsEquipment(saveNodeParam);

			var result = await nodesApi.UpdateEquipmentAsync(Id, saveNodeParam?.Force, saveNodeParams);

			return result;
		}

		/// <summary>
		/// Sends the full user diagnostic set, not only the changes. UserDiagSettings must already
		/// be loaded.
		/// </summary>
		public Task SaveUserDiagSettings()
		{
			var api = new NodeUserDiagParamsClient(Client);
			return api.SetAsync(Id, UserDiagSettings.Select(x => x.Model));
		}

		/// <summary>
		/// Only a new record takes its Number from the server response. The cast expects a node
		/// save response.
		/// </summary>
		protected internal override void ProcessSaveResponseData(BaseSaveResponseParameters response)
		{
			var nodeSaveResponseParameters = (SaveNodeResponseParameters) response;
			if (IsNewRecord)
			{
				model.Number = nodeSaveResponseParameters.Number;
			}
		}

		protected internal virtual EditNodeRequestParameters SaveParamsAll(SaveNodeOptions options)
		{
			var parameters = new EditNodeRequestParameters
			{
				Node = model,
				NodeReports = options?.NodeReports?.Select(x => new SetReportTemplateRequestParameters
				{
					ReportId = x.Report.Id,
					ReportTemplateId = x.Template.Id,
				}).ToArray(),
				Signaling = options?.Signaling,
				SeasonHistory = options?.SeasonHistory?.Select(x =>
				{
					// SpecifyKind only relabels the value and does not convert it. A StartDate of
					// 08:00 Local is sent as 08:00 Utc.
					x.StartDate = DateTime.SpecifyKind(x.StartDate, DateTimeKind.Utc);
					return x;
				}).ToArray(),
				FileParameters = options?.FileParameters,
				AccountIdArray = options?.AccountIdArray,
			};
			// A new record sends its Type, so a subclass overriding Type is created as that kind.
			// An existing record sends its Id instead.
			if (IsNewRecord)
				parameters.Node.Type = Type;
			else
				parameters.Node.Id = Id;

			parameters.Node.ColdWaterSummerTemp = ColdWaterSummerTemp;
			parameters.Node.ColdWaterWinterTemp = ColdWaterWinterTemp;

			// CustomerId is rewritten only when customer info is part of this instance. Otherwise
			// the model's CustomerId is sent as loaded, so a customer that was never loaded is not
			// cleared.
			if (AvailableInfo.HasFlag(NodeInfoFlags.Customer))
			{
				if (customer != null)
					parameters.Node.CustomerId = customer.Id;
				else
					parameters.Node.CustomerId = null;
			}

			if (geoLocationChanged)
				parameters.Node.GeoLocation = GeoLocation;

			if (attributes != null && attributes.IsModified)
				parameters.NodeCustomAttributes = SaveAttributes();

			if (suppliers != null && suppliers.IsModified)
				parameters.Suppliers = SaveParamsSuppliers();

			if (nodeGroups != null && nodeGroups.IsModified)
				parameters.NodeGroups = SaveParamsNodeGroups();

			if (reports != null && reports.IsModified)
				parameters.NodeReports = SaveParamsReports();

			if (balanceFormulae != null && balanceFormulae.IsModified)
				parameters.Formulas = SaveParamsBalanceFormulae();

			if (diagSettings != null && diagSettings.IsModified)
				parameters.DiagParams = SaveParamsDiag();

			if (systems != null && systems.IsModified)
				parameters.MeasurePointOrder = SaveParamsMeasurePointOrder();

			if (contractTemperature != null && contractTemperature.IsModified)
				parameters.ContractTemperature = NodeManager.ContractTemperatureToContractTemperatureObject(contractTemperature);

			if (FileParameters != null && FileParameters.IsModified)
				parameters.FileParameters = FileParameters.GetList();

			// Each entry maps a system to the id of the node that powers it.
			if (PowerSources != null)
				parameters.Node.PowerSources = PowerSources.Select(x => new NodePowerSource
				{
					NodeId = Id,
					SourceNodeId = x.Value,
					System = x.Key
				}).ToArray();

			// Equipment is part of every full save, whatever else changed.
			parameters.Equipment = SaveParamsEquipment(options);

			return parameters;
		}

		private EditNodeEquipmentRequest SaveParamsEquipment(SaveNodeOptions options)
		{
			var parameters = new EditNodeEquipmentRequest
			{
				Equipment = options?.EquipmentList
			};

			// An explicit EquipmentList in the options wins. Otherwise the ids of the loaded
			// Equipment are used. When neither exists, Equipment stays null.
			if (AvailableInfo.HasFlag(NodeInfoFlags.Equipment) && options?.EquipmentList == null)
			{
				parameters.Equipment = Equipment.Select(x => x.Id).ToArray();
			}

			return parameters;
		}

		private NodeCustomAttribute[] SaveAttributes()
		{
			var list = new List<NodeCustomAttribute>(attributes.Count);
			foreach (var att in attributes)
			{
				// Attributes whose value is null, empty or only whitespace are not sent.
				if (!string.IsNullOrWhiteSpace(att.Value))
					list.Add(new NodeCustomAttribute(att.Key, att.Value));
			}

			return list.ToArray();
		}

		private MeasurePointOrder[] SaveParamsMeasurePointOrder()
		{
			// The capacity of 5 is only a size hint.
			var parameters = new List<MeasurePointOrder>(5);

			foreach (NodeSystem sys in systems.List)
			{
				// Points with Id 0 or less are left out and take no position. Points with Ids 7,
				// 0, 9 give 7 → 1 and 9 → 2. Positions restart at 1 for every system.
				var mpInSys = sys.MeasurePointsInternal
					.Where(x => x.Id > 0)
					.ToList();

				for (var i = 0; i < mpInSys.Count; i++)
				{
					// The byte cast wraps in an unchecked context, so a 256th point in one system
					// would get order 0.
					var order = new MeasurePointOrder
					{
						MeasurePointId = mpInSys[i].Id,
						Order = (byte)(i + 1),
					};
					parameters.Add(order);
				}
			}

			return parameters.ToArray();
		}

		private DiagParam[] SaveParamsDiag()
		{
			// Copies every setting in order, modified or not.
			var parameters = new DiagParam[diagSettings.Count];
			for (var i = 0; i < diagSettings.Count; i++)
			{
				parameters[i] = new DiagParam();
				parameters[i].IncidentType = diagSettings[i].IncidentType;
				parameters[i].IsEnabled = diagSettings[i].IsEnabled;
				parameters[i].Value1 = diagSettings[i].Value1;
				parameters[i].Value2 = diagSettings[i].Value2;
			}

			return parameters;
		}

		private SetReportTemplateRequestParameters[] SaveParamsReports()
		{
			var parameters = new SetReportTemplateRequestParameters[reports.Count];
			for (var i = 0; i < reports.Count; i++)
			{
				// A report with no Report throws. One with no template leaves its array slot at
				// its default.
				if (reports[i].Report == null)
					throw new ArgumentNullException("Report", "Отчет не задан.");
				if (reports[i].ReportTemplate != null)
					parameters[i] = new SetReportTemplateRequestParameters
					{
						ReportId = reports[i].Report.Id,
						ReportTemplateId = reports[i].ReportTemplate.Id
					};
			}

			return parameters;
		}

		private Models.NodeSupplier[] SaveParamsSuppliers()
		{
			var list = new List<Models.NodeSupplier>(3);
			foreach (var info in suppliers.List)
			{
				// Empty entries are skipped. An entry without a supplier is still sent, with a
				// null SupplierId. Checks on supplier and inspector apply only when a supplier is
				// set.
				if (!info.IsEmpty)
				{
					if (info.Supplier != null)
					{
						// A supplier must be saved first, because only its Id is sent.
						if (info.Supplier.IsNewRecord)
							throw new InvalidOperationException("Необходимо сохранить ресурсоснабжающую организацию перед сохранением объекта учета.");

						// SystemTypes is tested as a flag set. The supplier must have the entry's
						// system bit set, otherwise the save stops here before any request is
						// made.
						if ((info.Supplier.SystemTypes & info.SystemType) == SystemType.None)
							throw new ArgumentException("Ресурсоснабжающая организация '" + info.Supplier.Title + "' не поставляет ресурс " + info.SystemType.GetDescription() + ".");

						// The inspector must belong to the chosen supplier.
						if (info.Inspector != null && info.Inspector.Supplier.Id != info.Supplier.Id)
							throw new ArgumentException("Инспектор '" + info.Inspector.Name + "' не относится к ресурсоснабжающей организации '" + info.Supplier.Title + "'");
					}

					var item = new Models.NodeSupplier
					{
						SystemType = info.SystemType,
						ContractNumber = info.ContractNumber,
						ContractDate = info.ContractDate,
						InspectorId = info.Inspector?.Id,
						SupplierId = info.Supplier?.Id
					};
					list.Add(item);
				}
			}

			return list.ToArray();
		}

		private NodeBalanceFormulaObject[] SaveParamsBalanceFormulae()
		{
			var list = new NodeBalanceFormulaObject[balanceFormulae.Count];
			for (var i = 0; i < balanceFormulae.Count; i++)
			{
				var formula = new NodeBalanceFormulaObject
				{
					Symbol = balanceFormulae[i].Name,
					Expression = balanceFormulae[i].Expression,
					Seasons = balanceFormulae[i].Seasons
				};
				list[i] = formula;
			}

			return list;
		}

		private int[] SaveParamsNodeGroups()
		{
			var list = new int[nodeGroups.Count];
			for (var i = 0; i < nodeGroups.Count; i++)
			{
				// Only the group ids are sent, in collection order.
				list[i] = nodeGroups[i].Id;
			}

			return list;
		}

		private async Task SaveContractAndLimits(int id)
		{
			// No request is made unless one of the two values is modified. The part that is
			// unmodified stays null in the container.
			if (ConsumptionLimit?.IsModified == true ||
				ContractConsumption?.IsModified == true)
			{
				var parameters = new NodeContractConsumptionContainer();
				if (ConsumptionLimit?.IsModified == true)
					parameters.Limit = CreateSaveParamsContractConsumption(ConsumptionLimit);

				if (ContractConsumption?.IsModified == true)
					parameters.Contract = CreateSaveParamsContractConsumption(ContractConsumption);

				var api = new ContractConsumptionClient(Client);
				await api.SetNodeContractAsync(id, parameters).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Copies the four nested dictionary levels (system, year, month, inner key) into model
		/// types, key for key. Used for both the limit and the contract value.
		/// </summary>
		private Models.NodeContractConsumption CreateSaveParamsContractConsumption(NodeContractConsumption consumptionLimit)
		{
			if (consumptionLimit == null)
			{
				throw new ArgumentNullException(nameof(consumptionLimit));
			}

			var parameters = new Models.NodeContractConsumption
			{
				SystemContractConsumption = consumptionLimit.ToDictionary(
					key1 => key1.Key,
					value1 => new Models.SystemContractConsumption
					{
						YearContractConsumption = value1.Value.ToDictionary(
							key2 => key2.Key,
							value2 => new Models.YearlyContractConsumption
							{
								MonthlyContractConsumption = value2.Value.ToDictionary
								(
									key3 => key3.Key,
									value3 => new Models.MonthlyContractConsumption
									{
										MonthConsumption = value3.Value.ToDictionary(
											key4 => key4.Key,
											value4 => value4.Value
										)
									}
								)
							}
						)
					}
				)
			};
			return parameters;
		}

		/// <summary>
		/// The base delete keeps equipment, which is detached rather than deleted.
		/// </summary>
		protected override Task DeleteCore(bool force) => DeleteAsync(force, false);

		/// <summary>
		/// Удаляет объект учета.
		/// </summary>
		/// <param name="force">Если задано значение <see langword="true"/>, то объект учета будет удален без дополнительного предупреждения.</param>
		/// <param name="deleteEquipment">Если задано значение <see langword="true"/>, то оборудование данного объекта учета удаляется вместе с объектом. В противном случае оборудование отцепляется.</param>
		/// <exception cref="Rallatro.PermissionDeniedException">Нет разрешения на удаление объектов учета.</exception>
		/// <exception cref="Rallatro.NotAuthenticatedException">Текущая учетная запись не аутентифицирована.</exception>
		/// <exception cref="System.InvalidOperationException">Попытка удалить корневой объект учета.</exception>
		/// <exception cref="System.ApplicationException">Объект учёта обрабатывается другой учётной записью.</exception>
		/// <exception cref="TimeoutException"> Удаление объекта учёта заняло более 300 секунд.</exception>
		public Task DeleteAsync(bool force, bool deleteEquipment)
		{
			// The right is checked locally before any request is made.
			if (!Server.IsPermissionGranted(AccessRight.EditNode))
				throw new PermissionDeniedException("Редактирование объектов учета запрещено для текущего пользователя.");

			// The server call may take up to 300 seconds.
			return Client.DeleteNode(Id.ToId(), force, deleteEquipment, TimeSpan.FromSeconds(300));
		}
		/// <summary>
		/// Получает данные об аналитике объекта.
		/// </summary>
		/// <param name="dataType">Тип данных для получения.</param>
		/// <param name="startDate">Дата начала выборки с часовым поясом и переходом на летнее время объекта учёта.</param>
		/// <param name="endDate">Дата окончания выборки с часовым поясом и переходом на летнее время объекта учёта.</param>
		/// <exception cref="System.InvalidOperationException"><see cref="Id"/> запись еще не создана на сервере.</exception>
		/// <exception cref="Rallatro.NotAuthenticatedException">Текущая учетная запись не аутентифицирована.</exception>
		/// <exception cref="Rallatro.RallatroException">Не удалось получить список объектов учета. Подробности в <see cref="Exception.InnerException"/>.</exception>
		public TemperatureChartDataNode GetTemperatureChartData(DeviceDataType dataType, DateTime startDate, DateTime endDate)
		{
			return GetTemperatureChartDataAsync(dataType, startDate, endDate).GetAwaiter().GetResult();
		}
		/// <summary>
		/// Получает данные об аналитике объекта.
		/// </summary>
		/// <param name="dataType">Тип данных для получения.</param>
		/// <param name="startDate">Дата начала выборки с часовым поясом и переходом на летнее время объекта учёта.</param>
		/// <param name="endDate">Дата окончания выборки с часовым поясом и переходом на летнее время объекта учёта.</param>
		/// <exception cref="System.InvalidOperationException"><see cref="Id"/> запись еще не создана на сервере.</exception>
		/// <exception cref="Rallatro.NotAuthenticatedException">Текущая учетная запись не аутентифицирована.</exception>
		/// <exception cref="Rallatro.RallatroException">Не удалось получить список объектов учета. Подробности в <see cref="Exception.InnerException"/>.</exception>
		public Task<TemperatureChartDataNode> GetTemperatureChartDataAsync(DeviceDataType dataType, DateTime startDate, DateTime endDate)
		{
			// The record must exist on the server.
			EnsureCreated();

			return Server.TemperatureChart.GetDataForNode(this, dataType, startDate, endDate);
		}

		public Task<NodeContractAnalysis> GetContractAnalysisDataAsync(DeviceDataType deviceDataType, DateTime startDate, DateTime endDate, bool includeSummer)
		{
			// The record must exist on the server.
			EnsureCreated();

			return Server.ContractAnalysis.GetDataForNode(this, deviceDataType, startDate, endDate, includeSummer);
		}

		public NodeFile[] GetNodeFileList(GetNodeFileListOptions options, int? nodeJobId = null)
		{
			return GetNodeFileListAsync(options, nodeJobId).GetAwaiter().GetResult();
		}

		public async Task<NodeFile[]> GetNodeFileListAsync(GetNodeFileListOptions options, int? nodeJobId = null)
		{
			// options must not be null because GetThumbnails is read from it. Tags for all files
			// come from a second request and are matched per file id.
			GetNodeFileListResponseParameters response = await Client.GetNodeFiles(Id, options.GetThumbnails).ConfigureAwait(false);

			EnsureFileParametersCreated();

			GetFilesTagsResponseParameters tagsResponse = await Client.GetFilesTags();
			File[] files = FileManager.CreateFilesFromResponse(new GetFilesResponseParameters
			{
				Files = response.Files.Select(x => new FileDTO
				{
					File = x.File,
					Tags = tagsResponse.FilesTags.Where(y => y.FileId == x.File.Id).Select(z => z.FileTagId).ToArray()
				}).ToArray(),
				Tags = tagsResponse.Tags
			}, Server);

			// ToDictionary throws if two files share an id.
			Dictionary<int, File> filesDictionary = files.ToDictionary(x => x.Id, x => x);
			var nodeFiles = new List<NodeFile>(response.Files.Count);
			foreach (Models.NodeFile nodeFile in response.Files)
			{
				int? nodeJobFileNodeJobId = null;
				if (nodeJobId.HasValue)
				{
					// SingleOrDefault throws if a file is linked more than once to the same job.
					nodeJobFileNodeJobId = response.NodeJobFiles
						.Where(x => x.NodeFileId == nodeFile.Id && x.NodeJobId == nodeJobId.Value)
						.Select(x => x.NodeJobId)
						.SingleOrDefault();
				}

				// The indexer throws if a node file's file was not among the created files.
				nodeFiles.Add(CreateNodeFileFromInteropObject(nodeFile, filesDictionary[nodeFile.File.Id], nodeJobFileNodeJobId));
			}

			// After listing, the file parameters count as unmodified.
			FileParameters.SetUnmodified();
			return nodeFiles.ToArray();
		}

		private NodeFile CreateNodeFileFromInteropObject(Models.NodeFile obj, File file, int? nodeJobId = null)
		{
			return new NodeFile(this, obj, file, Server, nodeJobId);
		}

		public NodeFile CreateNodeFile(string fileName, bool isPublic, DateTime lastWriteTime, int? nodeJobId,
			Stream fileStream)
		{
			return CreateNodeFileAsync(fileName, isPublic, lastWriteTime, nodeJobId, fileStream, CancellationToken.None).GetAwaiter().GetResult();
		}

		public async Task<NodeFile> CreateNodeFileAsync(string fileName, bool isPublic, DateTime lastWriteTime, int? nodeJobId, Stream fileStream, CancellationToken cancellationToken = new CancellationToken())
		{
			Models.NodeFile response = await new NodeFilesClient(Client)
				.UploadAsync(Id, nodeJobId, fileName, lastWriteTime, isPublic, new FileParameter(fileStream, fileName), cancellationToken)
				.ConfigureAwait(false);

			// A null response means the server sent no file back, so no NodeFile can be built.
			if (response == null)
			{
				throw new InvalidOperationException("Сервер не вернул информацию о созданном документе объекта учёта.");
			}

			EnsureFileParametersCreated();
			System.Collections.Generic.IList<Models.Inventory.Files.FileTag> fileTags = await Client.GetFileTags(response.File.Id.ToId()).ConfigureAwait(false);
			return new NodeFile(this, response, new File(response.File, fileTags, Server), Server, nodeJobId);
		}

		private void EnsureFileParametersCreated()
		{
			// Created on first need, so file methods work on a node loaded without file
			// parameters.
			if (FileParameters == null)
				FileParameters = new NodeFileParameters();
		}


		/// <summary>
		/// Получает активные инциденты объекта учёта.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">Запись еще не создана на сервере.</exception>
		/// <exception cref="Rallatro.NotAuthenticatedException">Текущая учетная запись не аутентифицирована.</exception>
		/// <exception cref="Rallatro.RallatroException">Не удалось получить список инцидентов. Подробности в <see cref="Exception.InnerException"/>.</exception>
		public Task<Incident[]> GetActiveIncidents()
		{
			return Server.Incidents.GetNodeIncidents(Id);
		}

		/// <summary>
		/// Загружает разделы объекта учета
		/// </summary>
		public async Task<NodeSectionCollection> GetSectionsAsync()
		{
			var collection = new NodeSectionCollection();

			var response = await new NodeSectionsClient(Client).GetSectionsAsync(Id)
				.ConfigureAwait(false);

			// Sections come back ordered by OrderNumber. Each linked measure point is fetched in
			// its own sequential request, up to seven per section.
			foreach (var nodeSectionModel in response.OrderBy(x => x.OrderNumber))
			{
				var nodeSection = new Nodes.NodeSection(nodeSectionModel, this);

				if (nodeSectionModel.HeatMeasurePointId != null)
					nodeSection.HeatMeasurePoint
						= await Server.MeasurePoints.GetByIdAsync((int)nodeSectionModel.HeatMeasurePointId);

				if (nodeSectionModel.HotWaterMeasurePointId != null)
					nodeSection.HotWaterMeasurePoint
						= await Server.MeasurePoints.GetByIdAsync((int)nodeSectionModel.HotWaterMeasurePointId);

				if (nodeSectionModel.ColdWaterMeasurePointId != null)
					nodeSection.ColdWaterMeasurePoint
						= await Server.MeasurePoints.GetByIdAsync((int)nodeSectionModel.ColdWaterMeasurePointId);

				if (nodeSectionModel.HeatRechargeMeasurePointId != null)
					nodeSection.HeatRechargeMeasurePoint
						= await Server.MeasurePoints.GetByIdAsync((int)nodeSectionModel.HeatRechargeMeasurePointId);

				if (nodeSectionModel.HotWaterRechargeMeasurePointId != null)
					nodeSection.HotWaterRechargeMeasurePoint
						= await Server.MeasurePoints.GetByIdAsync((int)nodeSectionModel.HotWaterRechargeMeasurePointId);

				if (nodeSectionModel.ElectricityMeasurePointId != null)
					nodeSection.ElectricityMeasurePoint =
						await Server.MeasurePoints.GetByIdAsync((int)nodeSectionModel.ElectricityMeasurePointId);

				if (nodeSectionModel.BackupElectricityMeasurePointId != null)
					nodeSection.BackupElectricityMeasurePoint =
						await Server.MeasurePoints.GetByIdAsync((int)nodeSectionModel.BackupElectricityMeasurePointId);

				collection.Add(nodeSection);
			}

			return collection;
		}

		/// <summary>
		/// Получает историю отопительных сезонов узла учета
		/// </summary>
		public Task<NodeSeason[]> GetHeatingSeasonHistory()
		{
			return Client.GetNodeSeasons(Id.ToId());
		}

		/// <summary>
		/// Устанавливает режим отопительного сезона у узла учета
		/// </summary>
		/// <param name="season">Отопительный сезон</param>
		/// <param name="switchDateTime">Задает полную дату и время в виде объекта <see cref="T:System.DateTime" />, с которой выставляется отопительный сезон.</param>
		public async Task SetHeatingSeason(Season season, DateTime switchDateTime)
		{
			// The server is updated first, and the local season changes only after that call
			// succeeds. A failure leaves the model as it was.
			await new NodesClient(Client).SetHeatSeasonAsync(Id, new NodeSeason
			{
				IsHeatingSeason = season == Season.Winter,
				StartDate = DateTime.SpecifyKind(switchDateTime, DateTimeKind.Utc)
			}).ConfigureAwait(false);

			model.IsHeatingSeason = season == Season.Winter;
			// The node is marked modified even though the server already holds the new season.
			SetModified(nameof(Season));
		}

		/// <summary>
		/// Создает экземпляр точки учета для указанной системы.
		/// </summary>
		/// <param name="title">Название</param>
		/// <param name="systemType">Тип системы</param>
		/// <returns>Экземпляр класса <see cref="RegularMeasurePoint"/></returns>
		public RegularMeasurePoint NewMeasurePoint(string title, SystemType systemType)
		{
			// Only builds a point bound to this node and its server. Nothing here sends it.
			return new RegularMeasurePoint(title, systemType, this, Server);
		}

		/// <summary>
		/// Получает список точек учета объекта
		/// </summary>
		/// <param name="flags">Дополнительные параметры полученных точек учета</param>
		public async Task<RegularMeasurePoint[]> GetMeasurePointsAsync(MeasurePointInfoFlags flags = MeasurePointInfoFlags.None)
		{
			var mps = await Server.MeasurePoints.GetListByNodeAsync(Id, MeasurePointType.Regular, flags)
				.ConfigureAwait(false);
			// Only regular points are requested, so the cast matches what was asked for.
			return mps.Cast<RegularMeasurePoint>().ToArray();
		}

		#region Устаревшие методы

		/// <summary>
		/// Осуществляет сохранение данных объекта учета в базе данных сервера.
		/// </summary>
		/// <param name="options">Параметры сохранения.</param>
		/// <exception cref="Rallatro.PermissionDeniedException">Нет разрешения на редактирование объектов учета.</exception>
		/// <exception cref="Rallatro.NotAuthenticatedException">Текущая учетная запись не аутентифицирована.</exception>
		/// <exception cref="System.InvalidOperationException">Нет соединения с сервером.</exception>
		/// <exception cref="System.ArgumentException">Ресурсоснабжающая организация '%ORGCAPTION%' не поставляет ресурс.</exception>
		/// <exception cref="System.ArgumentException">Инспектор '%EMP%' не относится к ресурсоснабжающей организации '%ORGCAPTION%'.</exception>
		/// <exception cref="System.InvalidOperationException">Необходимо сохранить ресурсоснабжающую организацию перед сохранением объекта учета.</exception>
		[Obsolete("Метод предназначен для внутреннего использования и будет удалён в одном из следующих обновлений. Воспользуйтесь перегрузкой SaveAsync, принимающей SaveOptions.")]
		public Task SaveAsync(SaveNodeOptions options)
		{
			// Forwards to the base save, which reaches SaveCore with these options.
			return base.SaveAsync(options);
		}

		/// <summary>
		/// Параметры сохранения объекта учета.
		/// </summary>
		[Obsolete("Класс предназначен для внутреннего использования и будет удалён в одном из следующих обновлений.")]
		public class SaveNodeOptions : SaveOptions
		{
			/// <summary>
			/// Массив, содержащий информацию о сопоставлении типов отчетов и форм отчетности объекта учета.
			/// </summary>
			public NodeReportObject[] NodeReports { get; set; }

			/// <summary>
			/// Список идентификаторов оборудования, привязанного к объекту учета.
			/// </summary>
			public int[] EquipmentList { get; set; }

			/// <summary>
			/// Список подключений для опроса.
			/// </summary>
			public PollConnection[] Connections { get; set; }

			/// <summary>
			/// Список информации о сигнализации объекта учета.
			/// </summary>
			public NodeSignaling[] Signaling { get; set; }

			/// <summary>
			/// Возвращает историю отопительных сезонов объекта учёта
			/// </summary>
			public NodeSeason[] SeasonHistory { get; set; }

			/// <summary>
			/// Список объектов - параметров файлов объекта учёта
			/// </summary>
			public PublicFileParameters[] FileParameters { get; set; }

			public int[] AccountIdArray { get; set; }
		}
		#endregion
	}
}
