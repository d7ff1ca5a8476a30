/*
 * Plain data holder for a modem's identity, SIM and network state.
 */
namespace Rallatro.Tools.ModemTune
{
	internal class ModemInfo
	{
		public bool NetworkRegistration;
		public string Imei;
		public string Operator;
		public GsmSignal Signal;
		public string SimCard;
		public string FirmwareVersion;
		public string Manufacturer;
		public string Model;
	}
}
