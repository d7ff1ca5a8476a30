/*
 * XML reply carrying a code and a message for a source that is offline.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Misc
{
	[XmlRoot("sourceOffline")]
	public class SourceOffline
	{
		[XmlElement("code")]
		public int Code { get; set; }

		[XmlElement("message")]
		public string Message { get; set; }
	}
}
