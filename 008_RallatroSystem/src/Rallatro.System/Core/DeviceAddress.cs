using Rallatro.Data;


namespace Rallatro.Core
{
	/// <summary>
	/// Адрес в памяти устройства.
	/// </summary>
	public sealed class DeviceAddress
	{
		/// <summary>
		/// Получает адрес данных.
		/// </summary>
		public int Address { get; private set; }

		/// <summary>
		/// Получает точку учета.
		/// </summary>
		public MeasurePoint MeasurePoint { get; private set; }

		/// <summary>
		/// Получает тип опрашиваемых данных.
		/// </summary>
		public DeviceDataType DataType { get; private set; }

		/// <summary>
		/// Получает параметр архива.
		/// </summary>
		public DataParameter Parameter { get; private set; }

		/// <summary>
		/// Получает единицу измерения.
		/// </summary>
		public Unit Unit { get; private set; }

		/// <summary>
		/// Получает код глубины архива.
		/// </summary>
		public byte ArchiveDepth { get; private set; }
		
		/// <summary>
		/// Every property is set only here, so an instance cannot change after construction.
		/// </summary>
		internal DeviceAddress(int address, MeasurePoint measurePoint, DeviceDataType dataType, DataParameter parameter, Unit unit, byte archiveDepth)
		{
			Address = address;
			MeasurePoint = measurePoint;
			DataType = dataType;
			Parameter = parameter;
			Unit = unit;
			ArchiveDepth = archiveDepth;
		}
	}
}
