/*
 * Holds changelog entries, one for each entry element.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	[XmlType]
	public class Changelog
	{
		[XmlElement("entry")]
		public ChangelogEntry[] Entries { get; set; }
	}
}
