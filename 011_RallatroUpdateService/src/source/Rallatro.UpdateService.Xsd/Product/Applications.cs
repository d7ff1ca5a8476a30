/*
 * Lists service and process names as public fields, which the XML serializer handles like
 * properties.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	[XmlType]
	public class Applications
	{
		[XmlElement("service")]
		public string[] Services;

		[XmlElement("process")]
		public string[] Processes;
	}
}
