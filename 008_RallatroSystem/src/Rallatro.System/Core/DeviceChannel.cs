using Rallatro.Data;

namespace Rallatro.Core
{
	/// <summary>
	/// Объект, инкапсулирующий информацию о канале устройства, связанным с точкой учета.
	/// </summary>
	public class DeviceChannel
	{
		/// <summary>
		/// Получает или задает код встроения отопления.
		/// </summary>
		public byte HeatLeadIn { get; set; }

		/// <summary>
		/// Получает или задает номер канала.
		/// </summary>
		public uint ChannelNumber { get; set; }

		/// <summary>
		/// Получает или задает трубу.
		/// </summary>
		public WaterPipe Pipe { get; set; }

		/// <summary>
		/// Получает или задает точку учета.
		/// </summary>
		public MeasurePoint MeasurePoint { get; set; }

		internal DeviceChannel(byte heatLeadIn, int channelNumber, WaterPipe pipe, MeasurePoint measurePoint)
		{
			this.HeatLeadIn = heatLeadIn;
			// The cast keeps the bits, so a negative number would read as a large value, for
			// example -1 becomes 4294967295.
			this.ChannelNumber = (uint)channelNumber;
			this.Pipe = pipe;
			this.MeasurePoint = measurePoint;
		}
	}
}
