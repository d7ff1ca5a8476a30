/*
 * Manifest whose payload is the updater entry.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Updater
{
	[XmlRoot("manifest")]
	public class UpdaterManifest : Manifest
	{
		[XmlElement("updater")]
		public Updater Updater { get; set; }
	}
}
