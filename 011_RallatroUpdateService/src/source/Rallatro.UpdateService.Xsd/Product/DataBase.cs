/*
 * Holds the database scripts of a product manifest.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	[XmlType]
	public class DataBase
	{
		[XmlElement("script")]
		public Script[] Scripts { get; set; }
	}
}
