using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	/// <summary>
	/// Компонент продукта: его файлы, скрипты базы данных и приложения, которые надо остановить на время обновления.
	/// </summary>
	[XmlType]
	public class Component
	{
		/// <summary>
		/// Имя компонента (как в разделе реестра Components).
		/// </summary>
		[XmlAttribute("name")]
		public string Name { get; set; }

		/// <summary>
		/// Файлы компонента.
		/// </summary>
		[XmlElement("fileSystem")]
		public FileSystem FileSystem { get; set; }

		/// <summary>
		/// Скрипты изменений базы данных.
		/// </summary>
		[XmlElement("dataBase")]
		public DataBase DataBase { get; set; }

		/// <summary>
		/// Службы и процессы компонента.
		/// </summary>
		[XmlElement("applications")]
		public Applications Applications { get; set; }
	}
}
