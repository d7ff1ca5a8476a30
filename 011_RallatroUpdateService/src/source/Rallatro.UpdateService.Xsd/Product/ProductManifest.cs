/*
 * Manifest of the main product, adding the product section to the base manifest.
 */
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	[XmlRoot("manifest")]
	public class ProductManifest : Manifest
	{
		[XmlElement("product")]
		public Product Product { get; set; }
	}
}
