/*
 * Describes one plugin file in a plugins manifest: its display name, version, last write time and
 * distribution. LastWriteTime is parsed in XML date-time format.
 */
using System;
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Plugins
{
	[XmlType]
	public class Plugin
	{
		[XmlAttribute("fileName")]
		public string FileName { get; set; }

		[XmlElement("displayName")]
		public string DisplayName { get; set; }

		[XmlElement("version")]
		public string Version { get; set; }

		[XmlElement("lastWriteTime")]
		public DateTime LastWriteTime { get; set; }

		[XmlElement("distribution")]
		public Distribution Distribution { get; set; }
	}
}
