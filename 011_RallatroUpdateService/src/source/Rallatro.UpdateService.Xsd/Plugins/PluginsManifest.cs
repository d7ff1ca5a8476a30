/*
 * Manifest for plugins, listing the plugin files and the applications that relate to them.
 */
using System.Xml.Serialization;
using Rallatro.UpdateService.Xsd.Product;

namespace Rallatro.UpdateService.Xsd.Plugins
{
	[XmlRoot("manifest")]
	public class PluginsManifest : Manifest
	{
		[XmlElement("applications")]
		public Applications Applications { get; set; }

		[XmlElement("plugins")]
		public PluginList Plugins { get; set; }
	}
}
