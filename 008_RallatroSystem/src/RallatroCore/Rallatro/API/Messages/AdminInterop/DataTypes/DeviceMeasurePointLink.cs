using Rallatro.Serialization;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class DeviceMeasurePointLink
	{
		public int DeviceId;

		public byte HeatLeadIn;

		public byte SupplyChannelNumber;

		public byte ReturnChannelNumber;

		/// <summary>
		/// Список привязок ячеек (используется для приборов учета)
		/// </summary>
		public DeviceCell[] Cells = new DeviceCell[0];

		/// <summary>
		/// Starts as an empty array, like Cells, so a new instance can be enumerated without a null
		/// check.
		/// </summary>
		public DeviceAddress[] AddressMap = new DeviceAddress[0];
	}
}
