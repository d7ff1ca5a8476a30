using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd
{
	/// <summary>
	/// Сведения о распространении файла: расположение в источнике, вид, размер и контрольная сумма.
	/// </summary>
	[XmlType]
	public class Distribution
	{
		/// <summary>
		/// Расположение файла в папке архитектуры источника.
		/// </summary>
		[XmlElement("location")]
		public string Location { get; set; }

		/// <summary>
		/// Вид файла в источнике (OriginalFile или LZMA).
		/// </summary>
		[XmlElement("type")]
		public string Type { get; set; }

		/// <summary>
		/// Размер файла в источнике, байт.
		/// </summary>
		[XmlElement("size")]
		public long Size { get; set; }

		/// <summary>
		/// Контрольная сумма SHA1 файла в источнике (шестнадцатеричная строка).
		/// </summary>
		[XmlElement("checksum")]
		public string Checksum { get; set; }
	}
}
