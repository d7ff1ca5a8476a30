using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	/// <summary>
	/// Устаревший элемент продукта, который удаляется при обновлении.
	/// </summary>
	[XmlType]
	public class Obsolete
	{
		/// <summary>
		/// Вид элемента: file, directory или pattern.
		/// </summary>
		[XmlAttribute("type")]
		public string Type { get; set; }

		/// <summary>
		/// Путь или маска относительно корневой папки продукта.
		/// </summary>
		[XmlAttribute("path")]
		public string Path { get; set; }

		/// <summary>
		/// Файл, который не удаляется по маске.
		/// </summary>
		[XmlAttribute("except")]
		public string Except { get; set; }
	}
}
