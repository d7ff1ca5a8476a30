using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Rallatro.Common
{
	/// <summary>
	/// Записывает массив байтов, содержащий данные, сериализованные в формате VARIANT.
	/// </summary>
	internal class PropertyBagStreamWriter : IDisposable
	{
		/// <summary>
		/// The writer owns this stream and closes it on Dispose. The stream grows as needed, so no
		/// size has to be known in advance.
		/// </summary>
		private readonly MemoryStream stream = new MemoryStream();
		private BinaryWriter writer;
		private bool isDisposed;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="PropertyBagStreamWriter"/>.
		/// </summary>
		public PropertyBagStreamWriter()
		{
			writer = new BinaryWriter(stream);
		}

		/// <summary>
		/// Записывает содержимое потока в массив байтов вне зависимости от текущего значения сдвига байтов.
		/// </summary>
		/// <returns>Массив байтов.</returns>
		public byte[] ToArray()
		{
			// This also works after Dispose, because MemoryStream.ToArray still returns the data
			// once the stream is closed.
			return stream.ToArray();
		}

		/// <summary>
		/// Записывает строку текста.
		/// </summary>
		/// <param name="value">Строка, которую требуется записать в поток.</param>
		public void WriteString(string value)
		{
			// Layout: a 4-byte little-endian length, then the UTF-8 bytes, with no terminator. The
			// length counts bytes, not characters, so "Ы" is written as 2 followed by two bytes, 6
			// bytes in all. A null string throws here.
			var data = Encoding.UTF8.GetBytes(value);
			writer.Write(data.Length);
			writer.Write(data);
		}

		/// <summary>
		/// Записывает значение параметра.
		/// </summary>
		/// <param name="value">Записываемое значение.</param>
		public void Write(object value)
		{
			if (value == null)
			{
				// Тип param_null отличается от param_empty в VBScript!
				writer.Write((short)0);
				return;
			}

			// DBNull is written as type 1 with no value bytes after it. A reader must not expect a
			// payload after type 0 or type 1.
			if (value == DBNull.Value)
			{
				writer.Write((short)1);
				return;
			}
			
			var type = value.GetType();
			// The type tag is a 2-byte short. For arrays it combines VT_ARRAY with the element
			// type: int[] gives 0x2000 | 3 = 0x2003, which still fits in a short.
			writer.Write((short)TypeToVarEnum(type));

			WriteWithoutType(value);
		}
		
		/// <summary>
		/// Записывает значение.
		/// </summary>
		/// <param name="value">Записываемое значение.</param>
		public void WriteWithoutType(object value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// Arrays are checked first, so they get the bounds header instead of falling through
			// to the scalar branches.
			if (value is System.Array)
			{
				WriteArray((System.Array)value);
				return;
			}

			// BinaryWriter writes little-endian. bool takes one byte.
			if (value is bool)
				writer.Write((bool)value);
			else if (value is sbyte)
				writer.Write((sbyte)value);
			else if (value is byte)
				writer.Write((byte)value);
			else if (value is short)
				writer.Write((short)value);
			else if (value is ushort)
				writer.Write((ushort)value);
			else if (value is int)
				writer.Write((int)value);
			else if (value is uint)
				writer.Write((uint)value);
			else if (value is long)
				writer.Write((long)value);
			else if (value is ulong)
				writer.Write((long)(ulong)value);
			else if (value is string)
			{
				WriteString((string)value);
			}
			else if (value is Enum)
			{
				// Enums are written as Int32, which matches the VT_I4 tag from TypeToVarEnum. An
				// enum value outside the int range makes Convert.ToInt32 throw OverflowException.
				writer.Write(Convert.ToInt32(value));
			}
			else if (value is float)
				writer.Write((float)value);
			else if (value is double)
				writer.Write((double)value);
			else if (value is decimal)
				writer.Write((decimal)value);
			else if (value is DateTime)
			{
				// This is an OLE Automation date. The integer part counts days, and the fraction
				// is the time of day, so noon adds 0.5.
				double d = ((DateTime)value).ToOADate();
				writer.Write(d);
			}
			else
				throw new NotImplementedException(string.Format("Значения типа {0} не поддерживаются.", value.GetType().FullName));
		}

		/// <summary>
		/// Записывает массив.
		/// </summary>
		/// <param name="array">Массив значений.</param>
		private void WriteArray(System.Array array)
		{
			var arrayType = array.GetType();
			var elementType = arrayType.GetElementType();

			// Индикатор типа массива.
			int i = GetTypeSize(elementType);
			// This is the element size in bytes, not a VARIANT type code. Element types outside
			// GetTypeSize's list throw, and that includes enums and nested arrays.
			writer.Write(i);

			// Размерность массива.
			int rank = arrayType.GetArrayRank();
			writer.Write(rank);

			// Размерности массива: нижние и верхние границы.
			for (int dim = 0; dim < rank; ++dim)
			{
				// Both bounds are inclusive: int[3] writes 0 and 2, and an empty array writes 0
				// and -1.
				writer.Write(array.GetLowerBound(dim));
				writer.Write(array.GetUpperBound(dim));
			}

			// Оптимизация с записью сразу всего массива байтов, если это возможно.
			if (elementType == typeof(byte) && rank == 1)
			{
				// Only one-dimensional byte arrays take this path. Multi-dimensional byte arrays
				// go through the per-element loop.
				var bytes = (byte[])array;
				writer.Write(bytes, 0, bytes.Length);
				return;
			}

			// For multi-dimensional arrays, foreach yields elements in row-major order, with the
			// last index changing fastest. A null element throws ArgumentNullException.
			foreach (var value in array)
			{
				// Тип каждого элемента массива не записывается.
				WriteWithoutType(value);
			}
		}

		/// <summary>
		/// Преобразует тип .NET в константу типа OLE VARIANT.
		/// </summary>
		private VarEnum TypeToVarEnum(Type type)
		{
			// Matching is by the short type name, so the namespace is ignored.
			if (type.IsArray)
			{
				return VarEnum.VT_ARRAY | TypeToVarEnum(type.GetElementType());
			}

			if (type.IsEnum)
				return TypeToVarEnum(typeof(int));

			switch (type.Name)
			{
				case "Boolean":
					return VarEnum.VT_BOOL;

				case "SByte":
					return VarEnum.VT_I1;

				case "Byte":
					return VarEnum.VT_UI1;

				case "Int16":
					return VarEnum.VT_I2;

				case "UInt16":
					return VarEnum.VT_UI2;

				case "Int32":
					return VarEnum.VT_I4;

				case "UInt32":
					return VarEnum.VT_UI4;

				case "Int64":
					return VarEnum.VT_I8;

				case "UInt64":
					return VarEnum.VT_UI8;

				case "Single":
					return VarEnum.VT_R4;

				case "Double":
					return VarEnum.VT_R8;

				case "Decimal":
					return VarEnum.VT_DECIMAL;

				case "DateTime":
					return VarEnum.VT_DATE;

				case "String":
					return VarEnum.VT_BSTR;

				case "DataTable":
					return VarEnum.VT_DISPATCH;
			}

			throw new ArgumentException(string.Format("Неизвестный тип {0}.", type.FullName));
		}

		/// <summary>
		/// Возвращает размер типа в байтах.
		/// </summary>
		/// <param name="type">Тип.</param>
		/// <returns>Размер в байтах.</returns>
		private int GetTypeSize(Type type)
		{
			// System.Runtime.InteropServices.Marshal.SizeOf() возвращает не совсем такие значения, как требуется.
			switch (type.Name)
			{
				case "Boolean":
				case "Byte":
				case "SByte":
					return 1;

				case "Int16":
				case "UInt16":
					return 2;

				case "Int32":
				case "UInt32":
					return 4;

				case "Int64":
				case "UInt64":
					return 8;

				// DateTime is 8 because it is written as an OLE date double.
				case "DateTime":
				case "Double":
					return 8;

				case "Single":
					return 4;

				case "Decimal":
					// 16 matches the number of bytes BinaryWriter.Write(decimal) emits.
					return 16;

				case "String":
					// This is 4 in a 32-bit process and 8 in a 64-bit one.
					return IntPtr.Size;
			}

			throw new ArgumentException(string.Format("Неизвестный тип {0}.", type.FullName));
		}

		/// <summary>
		/// Освобождает все ресурсы, используемые экземпляром класса <see cref="PropertyBagStreamWriter"/>.
		/// </summary>
		public void Dispose()
		{
			// Repeated calls do nothing. Closing the BinaryWriter also closes the underlying
			// stream.
			if (!isDisposed)
			{
				if (writer != null)
					writer.Close();

				if (stream != null)
					stream.Close();

				GC.SuppressFinalize(this);

				isDisposed = true;
			}
		}
	}
}
