/*
 * Extra data bundled with a login: the current account, its permissions and allowed operations,
 * catalogs of device, modem and controller types, license information and time zones.
 */
using System.ComponentModel;
using Rallatro.Administration;

namespace Rallatro.Interop
{
	/// <summary>
	/// Internal, like the type catalogs it holds.
	/// </summary>
	[Rallatro.Serialization.RallatroSerializable]
	class LoginExtraInfo
	{
		public AccountObject CurrentAccount;
		public AccessRight[] Permissions;
		public int[] AllowedOperations;
		public DeviceTypeObject[] DeviceTypes;
		public ModemTypeObject[] ModemTypes;
		public ControllerTypeObject[] ControllerTypes;
		public VoiceMessageObject[] VoiceMessages;
		public AccountGroupObject[] AccountGroups;
		public string Owner;
		public LicenseInformation License;
		public TimeZoneInformation[] TimeZones;
		/// <summary>
		/// A short, so the offset has a 16-bit range.
		/// </summary>
		public short LocalTimeZoneOffset;
	}
}
