/*
 * XML root of a server configuration file, holding its database section.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Config
{
	[XmlRoot("configuration")]
	public class ServerConfiguration
	{
		[XmlElement("dataBase")]
		public ServerConfigurationDataBase DataBase { get; set; }
	}
}
