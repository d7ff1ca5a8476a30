using System;
using System.Collections.ObjectModel;
using Rallatro.Common;
using Rallatro.Data;

namespace Rallatro.Core {
	/// <summary>
	/// Тип измерительного устройства.
	/// </summary>
	public class DeviceType {

		/// <summary>
		/// These wrappers are created once in the constructor and never reassigned, so the Cells,
		/// Adapters, Protocols and ConfigParams properties always return the same instances.
		/// </summary>
		private ReadOnlyCollection<Cell> cells;
		private ReadOnlyCollection<Adapter> adapters;
		private ReadOnlyCollection<Protocol> protocols;
		private ReadOnlyCollection<DeviceConfigParam> configParams;

		/// <summary>
		/// Возвращает модель измерительного прибора.
		/// </summary>
		public DeviceModel Model { get; private set; }

		/// <summary>
		/// Возвращает название измерительного прибора.
		/// </summary>
		public string Title { get; private set; }

		/// <summary>
		/// Возвращает флаги возможностей, поддерживаемых измерительным прибором.
		/// </summary>
		public DeviceFeature Features { get; private set; }

		/// <summary>
		/// Возвращает минимальное количество нулей, начинающих пакет ответных данных.
		/// </summary>
		public byte LeadInCount { get; private set; }

		/// <summary>
		/// Возвращает количество каналов измерительного прибора.
		/// </summary>
		public byte ChannelsCount { get; private set; }

		/// <summary>
		/// Возвращает маску поддерживаемых типов данных измерительного прибора.
		/// </summary>
		public DeviceDataType DataTypeMask { get; private set; }

		/// <summary>
		/// Возвращает минимальное значение сетевого адреса измерительного прибора.
		/// </summary>
		public uint MinAddress { get; private set; }

		/// <summary>
		/// Возвращает максимальное значение сетевого адреса измерительного прибора.
		/// </summary>
		public uint MaxAddress { get; private set; }

		/// <summary>
		/// Возвращает рекомендуемые настройки последовательного порта измерительного прибора.
		/// </summary>
		public string PortSettings { get; private set; }

		/// <summary>
		/// Возвращает маску поддерживаемых скоростей последовательного порта измерительного прибора.
		/// </summary>
		public ComPortSpeed PortSpeedMask { get; private set; }

		/// <summary>
		/// Возвращает пароль устройства, устанавливаемый на заводе-изготовителе.
		/// </summary>
		public string DefaultPassword { get; private set; }

		/// <summary>
		/// Возвращает максимальное количество устройств, поддерживаемых в рамках одной сети.
		/// </summary>
		public short MaxNetworkSize { get; private set; }

		/// <summary>
		/// Возвращает минимально допустимая длина пароля устройства.
		/// </summary>
		public byte MinPasswordLen { get; private set; }

		/// <summary>
		/// Возвращает максимально допустимая длина пароля устройства.
		/// </summary>
		public byte MaxPasswordLen { get; private set; }

		/// <summary>
		/// Возвращает поддерживаемые драйвером методы управления сигналами квитирования последовательного порта.
		/// </summary>
		public FlowControl FlowControlMask { get; private set; }

		/// <summary>
		/// Возвращает интервал калибровки устройства, в месяцах.
		/// </summary>
		public byte CalibrationInterval { get; private set; }

		/// <summary>
		/// Возвращает состояние разработки драйвера устройства.
		/// </summary>
		public DriverStatus DriverStatus { get; private set; }

		/// <summary>
		/// Возвращает комментарии к типу измерительного устройства.
		/// </summary>
		public string Comment { get; private set; }

		/// <summary>
		/// Возвращает способ использования сетевого адреса измерительного устройства протоколом обмена, определенный драйвером.
		/// </summary>
		public NetworkAddressUsage NetworkAddressUsage { get; private set; }

		/// <summary>
		/// Возвращает комментарий к правилу формирования сетевого адреса измерительного устройства, определенному драйвером.
		/// </summary>
		public string NetworkAddressComment { get; private set; }

		/// <summary>
		/// Возвращает регулярное выражение, определяющее требования к значению сетевого адреса измерительного устройства, определенное драйвером.
		/// </summary>
		public string NetworkAddressRegEx { get; private set; }

		/// <summary>
		/// Возвращает регулярное выражение, определяющее требования к значению серийного номера измерительного устройства.
		/// </summary>
		public string SerialNumberRegEx { get; private set; }

		/// <summary>
		/// Возвращает комментарий к правилу формирования серийного номера измерительного устройства.
		/// </summary>
		public string SerialNumberComment { get; private set; }

		/// <summary>
		/// Возвращает коллекцию ячеек для подключения адаптеров и/или датчиков.
		/// </summary>
		public ReadOnlyCollection<Cell> Cells {
			get { return cells; }
		}

		/// <summary>
		/// Возвращает список поддерживаемых адаптеров.
		/// </summary>
		public ReadOnlyCollection<Adapter> Adapters {
			get { return adapters; }
		}

		/// <summary>
		/// Возвращает список протоколов обмена, которые можно выбрать для текущего измерительного прибора.
		/// </summary>
		public ReadOnlyCollection<Protocol> Protocols {
			get { return protocols; }
		}

		/// <summary>
		/// Возвращает параметры, задаваемые при конфигурации измерительного прибора.
		/// </summary>
		public ReadOnlyCollection<DeviceConfigParam> ConfigParams {
			get { return configParams; }
		}

		/// <summary>
		/// Title, portSettings, defaultPassword, comment and the four arrays must be non-null. The
		/// network-address and serial-number strings are not checked and may be null.
		/// </summary>
		internal DeviceType(
			DeviceModel model,
			string title,
			DeviceFeature features,
			byte leadInCount,
			byte channelsCount,
			DeviceDataType dataTypeMask,
			uint minAddress,
			uint maxAddress,
			string portSettings,
			ComPortSpeed portSpeedMask,
			string defaultPassword,
			short maxNetworkSize,
			byte minPasswordLen,
			byte maxPasswordLen,
			FlowControl flowControlMask,
			Cell[] cells,
			Adapter[] adapters,
			Protocol[] protocols,
			DeviceConfigParam[] configParams,
			byte calibrationInterval,
			DriverStatus driverStatus,
			string comment,
			NetworkAddressUsage networkAddressUsage,
			string networkAddressComment,
			string networkAddressRegEx,
			string serialNumberRegEx,
			string serialNumberComment
		) {
			// All null checks run before any field is assigned.
			if (title == null)
				throw new ArgumentNullException("title");
			if (portSettings == null)
				throw new ArgumentNullException("portSettings");
			if (defaultPassword == null)
				throw new ArgumentNullException("defaultPassword");
			if (cells == null)
				throw new ArgumentNullException("cells");
			if (adapters == null)
				throw new ArgumentNullException("adapters");
			if (protocols == null)
				throw new ArgumentNullException("protocols");
			if (configParams == null)
				throw new ArgumentNullException("configParams");
			if (comment == null)
				throw new ArgumentNullException("comment");

			this.Model = model;
			this.Title = title;
			this.Features = features;
			this.LeadInCount = leadInCount;
			this.ChannelsCount = channelsCount;
			this.DataTypeMask = dataTypeMask;
			this.MinAddress = minAddress;
			this.MaxAddress = maxAddress;
			this.PortSettings = portSettings;
			this.PortSpeedMask = portSpeedMask;
			this.DefaultPassword = defaultPassword;
			this.MaxNetworkSize = maxNetworkSize;
			this.MinPasswordLen = minPasswordLen;
			this.MaxPasswordLen = maxPasswordLen;
			this.FlowControlMask = flowControlMask;

			// ReadOnlyCollection wraps the given array without copying it. Callers cannot add or
			// remove items through it, but changes the array's owner makes to the array show
			// through.
			this.cells = new ReadOnlyCollection<Cell>(cells);
			this.adapters = new ReadOnlyCollection<Adapter>(adapters);
			this.protocols = new ReadOnlyCollection<Protocol>(protocols);
			this.configParams = new ReadOnlyCollection<DeviceConfigParam>(configParams);
			this.CalibrationInterval = calibrationInterval;
			this.DriverStatus = driverStatus;
			this.Comment = comment;
			this.NetworkAddressUsage = networkAddressUsage;
			this.NetworkAddressComment = networkAddressComment;
			this.NetworkAddressRegEx = networkAddressRegEx;
			this.SerialNumberRegEx = serialNumberRegEx;
			this.SerialNumberComment = serialNumberComment;
		}

		/// <summary>
		/// Matching uses ordinal string equality, so it is case-sensitive and the first matching
		/// cell wins. Null and empty names throw instead of returning null.
		/// </summary>
		public Cell GetCellByName(string name) {
			if (name == null)
				throw new ArgumentNullException("name");
			if (name.Length == 0)
				throw new ArgumentException("Название ячейки не может быть пустым.", "name");

			foreach (Cell cell in this.Cells)
				if (cell.Name == name)
					return cell;

			return null;
		}

		/// <summary>
		/// Ids of zero or below are rejected as invalid. A valid id that is not in Cells returns
		/// null.
		/// </summary>
		internal Cell GetCellById(int cellId) {
			if (cellId <= 0)
				throw new ArgumentException("Идентификатор ячейки задан неверно.", "cellId");

			foreach (Cell cell in this.Cells)
				if (cell.Id == cellId)
					return cell;

			return null;
		}

		/// <summary>
		/// Follows the same rule as GetCellById: a non-positive id throws, and an unknown id
		/// returns null.
		/// </summary>
		internal Protocol GetProtocolById(int protocolId) {
			if (protocolId <= 0)
				throw new ArgumentException("Идентификатор протокола задан неверно.", "protocolId");

			foreach (Protocol protocol in this.Protocols)
				if (protocol.Id == protocolId)
					return protocol;

			return null;
		}

		/// <summary>
		/// Models of zero or below are rejected. Otherwise the result is the first adapter with an
		/// equal Model, or null.
		/// </summary>
		internal Adapter GetAdapterByModel(AdapterModel model) {
			if (model <= 0)
				throw new ArgumentException("Модель адаптера задана неверно.", "model");

			foreach (Adapter adapter in this.Adapters)
				if (adapter.Model == model)
					return adapter;

			return null;
		}

		/// <summary>
		/// A non-positive id throws. The result is the first parameter with an equal Id, or null
		/// when none matches.
		/// </summary>
		public DeviceConfigParam GetConfigParamById(int paramId) {
			if (paramId <= 0)
				throw new ArgumentException("Идентификатор параметра задан неверно.", "paramId");

			foreach (DeviceConfigParam configParam in this.ConfigParams)
				if (configParam.Id == paramId)
					return configParam;

			return null;
		}

		/// <summary>
		/// The constructor rejects a null title, so this never returns null.
		/// </summary>
		public override string ToString() {
			return this.Title;
		}
	}
}
