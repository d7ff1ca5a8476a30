/*
 * One changelog entry: build number, version, date and release notes. It can also carry an
 * optional warning with the component, help link and license type it concerns. Build is an int, so
 * a non-numeric build value fails deserialization.
 */
using System;
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	[XmlType]
	public class ChangelogEntry
	{
		[XmlElement("build")]
		public int Build { get; set; }

		[XmlElement("version")]
		public string Version { get; set; }

		[XmlElement("date")]
		public DateTime Date { get; set; }

		[XmlElement("releaseNotes")]
		public string ReleaseNotes { get; set; }

		[XmlElement("warningMessage")]
		public string WarningMessage { get; set; }

		[XmlElement("warningComponent")]
		public string WarningComponent { get; set; }

		[XmlElement("warningHelpLink")]
		public string WarningHelpLink { get; set; }

		[XmlElement("warningLicenseType")]
		public string WarningLicenseType { get; set; }
	}
}
