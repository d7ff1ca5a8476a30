/*
 * Lists the files a product ships and the obsolete entries it declares.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	[XmlType]
	public class FileSystem
	{
		[XmlElement("file")]
		public File[] Files { get; set; }

		[XmlElement("obsolete")]
		public Obsolete[] ObsoleteList { get; set; }
	}
}
