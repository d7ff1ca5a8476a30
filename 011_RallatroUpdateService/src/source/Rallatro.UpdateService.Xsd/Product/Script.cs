/*
 * Database script tied to a build number, given as an attribute, with its distribution.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	[XmlType]
	public class Script
	{
		[XmlAttribute("build")]
		public int Build { get; set; }

		[XmlElement("distribution")]
		public Distribution Distribution { get; set; }
	}
}
