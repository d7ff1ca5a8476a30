/*
 * System requirements from a manifest: the minimum operating system and .NET Framework.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd
{
	[XmlType]
	public class SystemRequirements
	{
		[XmlElement("operatingSystem")]
		public SystemRequirementsOperatingSystem OperatingSystem { get; set; }

		[XmlElement("netFramework")]
		public SystemRequirementsNetFramework NetFramework { get; set; }
	}
}
