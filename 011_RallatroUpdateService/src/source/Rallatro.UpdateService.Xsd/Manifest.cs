/*
 * Base type for update manifests, giving the target processor architecture and system
 * requirements.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd
{
	[XmlType]
	public class Manifest
	{
		[XmlAttribute("processorArchitecture")]
		public string ProcessorArchitecture { get; set; }

		[XmlElement("systemRequirements")]
		public SystemRequirements SystemRequirements { get; set; }
	}
}
