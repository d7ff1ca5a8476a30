/*
 * XML list of update source addresses, one per source element.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Misc
{
	[XmlRoot("sourceList")]
	public class SourceList
	{
		[XmlElement("source")]
		public string[] Sources { get; set; }
	}
}
