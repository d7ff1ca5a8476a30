using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Rallatro.Utils
{
	/// <summary>
	/// Читает объекты из XML-документов (манифесты, файлы конфигурации, списки источников) через <see cref="XmlSerializer"/>.
	/// </summary>
	internal static class XmlParser
	{
		/// <summary>
		/// Читает объект из XML-документа, заданного строкой.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">Документ не соответствует типу <typeparamref name="T"/>.</exception>
		public static T Parse<T>(string contents)
		{
			var serializer = new XmlSerializer(typeof(T));
			using (var reader = new StringReader(contents))
			{
				return (T)serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// Читает объект из XML-документа, заданного массивом байтов в указанной кодировке.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">Документ не соответствует типу <typeparamref name="T"/>.</exception>
		public static T Parse<T>(byte[] contents, Encoding encoding)
		{
			return Parse<T>(encoding.GetString(contents));
		}
	}
}
