using Rallatro.Data;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rallatro.Core
{
	/// <summary>
	/// Объект, содержащий детальную информацию драйвера.
	/// </summary>
	public sealed class DriverInterfaceProperties
	{
		/// <summary>
		/// Получает название драйвера.
		/// </summary>
		public string DriverName
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает состояние драйвера.
		/// </summary>
		public DriverStatus DriverStatus
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает битовую маску, содержащую наборы свойств, которыми может обладать устройство.
		/// </summary>
		public DeviceFeature Features
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает количество систем отопления устройства.
		/// </summary>
		public byte HeatSystemCount
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает количество каналов учета устройства.
		/// </summary>
		public int ChannelCount
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает битовую маску типов данных, поддерживаемых устройством.
		/// </summary>
		public DeviceDataType SupportedDataTypes
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает минимальный адрес ячейки памяти устройства.
		/// </summary>
		public int MinMemoryAddress
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает максимальный адрес ячейки памяти устройства.
		/// </summary>
		public int MaxMemoryAddress
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает коллекцию ячеек устройства.
		/// </summary>
		public ReadOnlyCollection<Cell> Cells
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает список протоколов обмена, поддерживаемых устройством.
		/// </summary>
		public ReadOnlyCollection<Protocol> Protocols
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает список адаптеров, поддерживаемых данным устройством.
		/// </summary>
		public ReadOnlyCollection<Adapter> Adapters
		{
			get;
			internal set;
		}

		/// <summary>
		/// Получает список доступных параметров конфигурации.
		/// </summary>
		public ReadOnlyCollection<DeviceConfigParam> ConfigParams
		{
			get;
			internal set;
		}

		/// <summary>
		/// Instances are created empty and filled through the internal setters.
		/// </summary>
		internal DriverInterfaceProperties()
		{
			
		}

		internal Cell GetCellById(int cellId)
		{
			// Ids must be positive: zero or a negative id throws ArgumentException. A positive id
			// with no match returns the default value instead of throwing.
			if (cellId <= 0)
				throw new System.ArgumentException("Идентификатор ячейки задан неверно.", "cellId");

			return Cells.FirstOrDefault(c => c.Id == cellId);
		}

		internal Protocol GetProtocolById(int protocolId)
		{
			if (protocolId <= 0)
				throw new System.ArgumentException("Идентификатор протокола задан неверно.", "protocolId");

			return Protocols.FirstOrDefault(p => p.Id == protocolId);
		}

		internal Adapter GetAdapterById(int adapterId)
		{
			if (adapterId <= 0)
				throw new System.ArgumentException("Идентификатор адаптера задан неверно.", "adapterId");

			return Adapters.FirstOrDefault(a => a.Id == adapterId);
		}

		/// <summary>
		/// Получает информацию доступного параметра конфигурации по его идентификатору.
		/// </summary>
		/// <param name="paramId">Идентификатор параметра конфигурации.</param>
		public DeviceConfigParam GetConfigParamById(int paramId)
		{
			// This follows the same rule as the internal lookups: a non-positive id throws, and an
			// unknown positive id returns the default value.
			if (paramId <= 0)
				throw new System.ArgumentException("Идентификатор параметра задан неверно.", "paramId");

			return ConfigParams.FirstOrDefault(c => c.Id == paramId);
		}
	}
}
