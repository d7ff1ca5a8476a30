/*
 * Device type metadata and the records tied to one device: its address map entries, its channels
 * and its stored configuration values.
 */
using System;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class DeviceAddress
	{
		/// <summary>
		/// Unsigned, which matches the unsigned MinAddress and MaxAddress fields on the device
		/// type.
		/// </summary>
		public uint Address { get; set; }
		public int MeasurePointId { get; set; }
		public string MeasurePointTitle { get; set; }
		public DeviceDataType DeviceDataType { get; set; }
		public Rallatro.Data.DataParameter Parameter { get; set; }
		public Rallatro.Data.Unit Unit { get; set; }
		public byte T19HourArchiveDepth { get; set; }
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DeviceChannelObject
	{
		public byte HeatLeadIn { get; set; }
		public byte ChannelNumber { get; set; }
		public bool IsSupply { get; set; }
		public int MeasurePointId { get; set; }
		public string MeasurePointTitle { get; set; }
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DeviceConfigParamValue
	{
		/// <summary>
		/// Each value is held as a string together with the date it belongs to, whatever the
		/// underlying parameter type.
		/// </summary>
		public int ParamId;
		public string ParamValue;
		public DateTime ParamDate;
	}

	/// <summary>
	/// No access modifier, so this class is internal to its assembly, like the controller type
	/// classes.
	/// </summary>
	[Rallatro.Serialization.RallatroSerializable]
	class DeviceTypeObject
	{
		public DeviceModel Model { get; set; }
		public string Title { get; set; }
		public DeviceFeature Features { get; set; }
		public byte LeadInCount { get; set; }
		public byte ChannelsCount { get; set; }
		public DeviceDataType DataTypesMask { get; set; }
		/// <summary>
		/// Together with MaxAddress, this gives an unsigned address range for the type; nothing in
		/// this class checks that Min does not exceed Max.
		/// </summary>
		public uint MinAddress { get; set; }
		public uint MaxAddress { get; set; }
		public string PortSettings { get; set; }
		public ComPortSpeed PortSpeedMask { get; set; }
		public string DefaultPassword { get; set; }
		public short MaxNetworkSize { get; set; }
		/// <summary>
		/// Password length limits are bytes, so each ranges from 0 to 255.
		/// </summary>
		public byte MinPasswordLen { get; set; }
		public byte MaxPasswordLen { get; set; }
		public FlowControl FlowControlMask { get; set; }
		public string DriverTitle { get; set; }
		public Cell[] Cells { get; set; }
		public Adapter[] Adapters { get; set; }
		public Protocol[] Protocols { get; set; }
		public DeviceConfigParam[] ConfigParams { get; set; }
		public byte CalibrationInterval { get; set; }
		public DriverStatus DriverStatus { get; set; }
		public string Comment { get; set; }

		public NetworkAddressUsage NetworkAddressUsage { get; set; }
		public string NetworkAddressComment { get; set; }
		/// <summary>
		/// The regex patterns are kept as plain strings; nothing here compiles or checks them.
		/// </summary>
		public string NetworkAddressRegEx { get; set; }

		public string SerialNumberRegEx { get; set; }
		public string SerialNumberComment { get; set; }

		public override string ToString()
		{
			return Title;
		}
	}
}
