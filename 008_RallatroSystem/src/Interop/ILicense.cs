/*
 * License details: type, number, node and communal poll seat counts with their used counts, and
 * expiry, subscription and activation dates.
 */
using System;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class LicenseInformation
	{
		public Rallatro.Activation.RallatroLicenseType LicenseType;
		public string LicenseNumber;
		public int NodeLicenseCount;
		public int CommunalPollLicenseCount;
		public DateTime ExpireDate;
		public DateTime SubscriptionExpireDate;
		public DateTime ActivationDate;
		public int NodeUsed;
		public int CommunalPollUsed;
	}
}
