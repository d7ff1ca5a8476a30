/*
 * Required operating system version, given as major, minor and service pack numbers, with a
 * display name.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd
{
	[XmlType]
	public class SystemRequirementsOperatingSystem
	{
		[XmlElement("major")]
		public int Major { get; set; }

		[XmlElement("minor")]
		public int Minor { get; set; }

		[XmlElement("servicePack")]
		public int ServicePack { get; set; }

		[XmlElement("displayName")]
		public string DisplayName { get; set; }
	}
}
