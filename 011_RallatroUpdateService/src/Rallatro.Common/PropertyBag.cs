using System;
using System.Collections.Generic;

namespace Rallatro.Common
{
	/// <summary>
	/// Набор именованных значений, передаваемый в сообщениях службы обновления после заголовка.
	/// </summary>
	/// <remarks>
	/// Двоичный вид (<see cref="ToArray"/>, <see cref="FromArray"/>): Int32 число значений, затем для каждого значения
	/// имя (Int32 длина и байты UTF-8) и значение: Int16 код типа VARIANT (VT_EMPTY = 0 для null, VT_I4, VT_BSTR, VT_DATE ...,
	/// VT_ARRAY | код типа элемента для массивов), затем данные: числа в little-endian, логическое значение одним байтом,
	/// строка как Int32 длина и байты UTF-8, дата как Double (OLE Automation), перечисление как Int32;
	/// массив: Int32 размер элемента, Int32 размерность, нижняя и верхняя граница каждого измерения, элементы без кода типа.
	/// </remarks>
	public class PropertyBag
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.Ordinal);

		/// <summary>
		/// Значение с указанным именем; null, если значения нет.
		/// </summary>
		public object this[string name]
		{
			get { return values.TryGetValue(name, out var value) ? value : null; }
			set { values[name] = value; }
		}

		/// <summary>
		/// Имена значений набора.
		/// </summary>
		public IEnumerable<string> Names
		{
			get { return values.Keys; }
		}

		/// <summary>
		/// Возвращает значение, показывающее, есть ли в наборе значение с указанным именем.
		/// </summary>
		public bool Contains(string name)
		{
			return values.ContainsKey(name);
		}

		/// <summary>
		/// Записывает набор в массив байтов.
		/// </summary>
		public byte[] ToArray()
		{
			using (var writer = new PropertyBagStreamWriter())
			{
				writer.WriteWithoutType(values.Count);
				foreach (var pair in values)
				{
					writer.WriteString(pair.Key);
					writer.Write(pair.Value);
				}
				return writer.ToArray();
			}
		}

		/// <summary>
		/// Читает набор из массива байтов.
		/// </summary>
		/// <exception cref="System.IO.InvalidDataException">Данные имеют неверный формат.</exception>
		public static PropertyBag FromArray(byte[] data, int offset, int count)
		{
			var bag = new PropertyBag();
			var reader = new PropertyBagStreamReader(data, offset, count);
			int n = reader.ReadInt32();
			for (int i = 0; i < n; i++)
			{
				string name = reader.ReadString();
				bag[name] = reader.Read();
			}
			return bag;
		}
	}
}
