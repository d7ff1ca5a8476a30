/*
 * Required .NET Framework, given as a numeric release with a display name and download link.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd
{
	[XmlType]
	public class SystemRequirementsNetFramework
	{
		[XmlElement("release")]
		public int Release { get; set; }

		[XmlElement("displayName")]
		public string DisplayName { get; set; }

		[XmlElement("downloadLink")]
		public string DownloadLink { get; set; }
	}
}
