/*
 * Holds the repeated plugin elements. The array is null when there are none.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Plugins
{
	[XmlType]
	public class PluginList
	{
		[XmlElement("plugin")]
		public Plugin[] List { get; set; }
	}
}
