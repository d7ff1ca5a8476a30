using System;
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Product
{
	/// <summary>
	/// Версия продукта в манифесте обновления и ее компоненты.
	/// </summary>
	[XmlType]
	public class Product
	{
		/// <summary>
		/// Номер сборки.
		/// </summary>
		[XmlAttribute("build")]
		public int Build { get; set; }

		/// <summary>
		/// Версия.
		/// </summary>
		[XmlAttribute("version")]
		public string Version { get; set; }

		/// <summary>
		/// Дата сборки.
		/// </summary>
		[XmlAttribute("date")]
		public DateTime Date { get; set; }

		/// <summary>
		/// История изменений.
		/// </summary>
		[XmlElement("changelog")]
		public Changelog Changelog { get; set; }

		/// <summary>
		/// Компоненты продукта.
		/// </summary>
		[XmlElement("component")]
		public Component[] Components { get; set; }
	}
}
