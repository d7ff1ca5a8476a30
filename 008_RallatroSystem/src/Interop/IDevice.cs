/*
 * Device records and the request and response shapes for reading, listing and editing devices.
 * DeviceObject gives each property a DisplayName caption from System.ComponentModel, which
 * anything reading that attribute can show in place of the property name. The get request chooses
 * which related parts to fetch. The config and event requests bound reads by dates, and the edit
 * request mirrors the device fields and adds an action and a calibration interval.
 */
using System;
using System.ComponentModel;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class DeviceObject
	{
		[DisplayName(@"Расчетный час")]
		public int Id { get; set; }

		[DisplayName(@"Модель устройства")]
		public DeviceModel Model { get; set; }

		[DisplayName(@"Cерийный номер устройства")]
		public string SerialNumber { get; set; }

		[DisplayName(@"Идентификатор сети устройств, в которую входит данное устройство")]
		public int? NetworkId { get; set; }

		[DisplayName(@"Сетевой адрес")]
		public string NetworkAddress { get; set; }

		[DisplayName(@"Задержка ответа на команду")]
		public short ResponseDelay { get; set; }

		[DisplayName(@"Идентификатор протокола обмена данными с устройством")]
		public int? ProtocolTypeId { get; set; }

		[DisplayName(@"Пароль для доступа к устройству")]
		public string Password { get; set; }

		[DisplayName(@"Модель адаптера")]
		public Rallatro.Core.AdapterModel? AdapterModel { get; set; }

		[DisplayName(@"Адрес адаптера")]
		public int AdapterAddress { get; set; }

		[DisplayName(@"Дата последней поверки")]
		public DateTime? LastCalibrationDate { get; set; }

		[DisplayName(@"Дата следующей поверки")]
		public DateTime? ScheduledCalibrationDate { get; set; }

		/// <summary>
		/// Builds "text, #serial" from the text that EnumUtils.GetDescription returns for Model. If
		/// that text is "X" and SerialNumber is "12345", the result is "X, #12345". A null
		/// SerialNumber formats as empty, giving "X, #".
		/// </summary>
		public override string ToString()
		{
			return string.Format(@"{0}, #{1}", Rallatro.Utils.EnumUtils.GetDescription(Model), SerialNumber);
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DeviceGetRequestParameters
	{
		public int Id;
		/// <summary>
		/// Each flag starts false, so a request carrying only an Id has all four turned off.
		/// </summary>
		public bool GetChannels;
		public bool GetCells;
		public bool GetAddressMap;
		public bool GetConnections;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class DeviceGetResponseParameters
	{
		public DeviceObject Device;
		public DeviceChannelObject[] Channels;
		public DeviceCell[] Cells;
		public DeviceAddress[] AddressMap;
		/// <summary>
		/// MeasurePoints has no matching flag in the request.
		/// </summary>
		public PollConnectionParameters[] Connections;
		public MeasurePointObject[] MeasurePoints;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceListRequestParameters
	{
		public int? NetworkId;
		public bool GetTable;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceListResponseParameters
	{
		public DeviceObject[] DeviceList;
		/// <summary>
		/// The list comes back in two forms, an object array and a DataTable. GetTable in the
		/// request is the flag whose name matches the table.
		/// </summary>
		public System.Data.DataTable Device;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceConfigRequestParameters
	{
		public int DeviceId;
		public bool GetLatestData;
		/// <summary>
		/// DateTime.MinValue is also the value an unset DateTime holds, so these initializers only
		/// make the default explicit.
		/// </summary>
		public DateTime StartDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MinValue;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceConfigResponseParameters
	{
		public DeviceConfigParamValue[] ParamValues;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceEventsRequestParameters
	{
		public int DeviceId;
		/// <summary>
		/// These dates start at DateTime.MinValue as well.
		/// </summary>
		public DateTime StartDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MinValue;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceEventsResponseParameters
	{
		public DeviceEventObject[] DeviceEvents;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class EditDeviceRequestParameters
	{
		public EditAction Action;
		public int Id;
		public DeviceModel DeviceModel;
		public string SerialNumber;
		/// <summary>
		/// Null is already the default for nullable fields, so these explicit initializers change
		/// nothing.
		/// </summary>
		public int? NetworkId = null;
		public string NetworkAddress;
		public short ResponseDelay;
		public int? ProtocolTypeId = null;
		public string Password;
		public AdapterModel? AdapterModel = null;
		public int AdapterAddress;
		public DateTime? LastCalibrationDate;
		public DateTime? ScheduledCalibrationDate;
		/// <summary>
		/// A byte, so the interval ranges from 0 to 255.
		/// </summary>
		public byte CalibrationInterval;
	}
}
