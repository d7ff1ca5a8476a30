using System;
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	/// <summary>
	/// Файл продукта в манифесте обновления.
	/// </summary>
	[XmlType]
	public class File
	{
		/// <summary>
		/// Путь к файлу относительно корневой папки продукта.
		/// </summary>
		[XmlAttribute("name")]
		public string Name { get; set; }

		/// <summary>
		/// Условие обновления (NotExists или NewerVersionOrSizeDifferent).
		/// </summary>
		[XmlAttribute("condition")]
		public string Condition { get; set; }

		/// <summary>
		/// Версия файла.
		/// </summary>
		[XmlElement("version")]
		public string Version { get; set; }

		/// <summary>
		/// Размер файла, байт.
		/// </summary>
		[XmlElement("size")]
		public long Size { get; set; }

		/// <summary>
		/// Контрольная сумма SHA1 файла (шестнадцатеричная строка).
		/// </summary>
		[XmlElement("checksum")]
		public string Checksum { get; set; }

		/// <summary>
		/// Время последнего изменения файла.
		/// </summary>
		[XmlElement("lastWriteTime")]
		public DateTime LastWriteTime { get; set; }

		/// <summary>
		/// Запустить файл после установки.
		/// </summary>
		[XmlElement("run")]
		public bool Run { get; set; }

		/// <summary>
		/// Аргументы запуска.
		/// </summary>
		[XmlElement("runArgs")]
		public string RunArgs { get; set; }

		/// <summary>
		/// Сведения о распространении файла.
		/// </summary>
		[XmlElement("distribution")]
		public Distribution Distribution { get; set; }
	}
}
