/*
 * Database connection section of the server configuration. An empty or missing provider is treated
 * as SQL Server by the config extensions.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Config
{
	[XmlType]
	public class ServerConfigurationDataBase
	{
		[XmlElement("sqlServer")]
		public string SqlServer { get; set; }

		[XmlElement("dataBaseName")]
		public string DataBaseName { get; set; }

		[XmlElement("connectionString")]
		public string ConnectionString { get; set; }

		[XmlElement("provider")]
		public string Provider { get; set; }
	}
}
