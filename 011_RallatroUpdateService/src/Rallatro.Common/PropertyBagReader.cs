/*
 * Reads values from a byte segment in the typed format described for PropertyBag. Read takes an
 * Int16 type code. The empty code gives null, the null code gives DBNull, a code with the array
 * flag goes to ReadArray, and any other code is read as a single value. Every low-level read goes
 * through Wrap, so data that ends too early raises InvalidDataException instead of
 * EndOfStreamException. Reads move forward only, and the caller must keep to the order in which
 * the values were written.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Rallatro.Common
{
	/// <summary>
	/// Читает данные, записанные <see cref="PropertyBagStreamWriter"/> в формате VARIANT.
	/// </summary>
	internal class PropertyBagStreamReader
	{
		private readonly BinaryReader reader;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="PropertyBagStreamReader"/> для части массива байтов.
		/// </summary>
		public PropertyBagStreamReader(byte[] data, int offset, int count)
		{
			// The stream wraps the caller's array segment without copying it and is opened
			// read-only.
			reader = new BinaryReader(new MemoryStream(data, offset, count, false));
		}

		/// <summary>
		/// Читает Int32.
		/// </summary>
		public int ReadInt32()
		{
			return Wrap(() => reader.ReadInt32());
		}

		/// <summary>
		/// Читает строку (Int32 длина и байты UTF-8).
		/// </summary>
		public string ReadString()
		{
			return Wrap(() =>
			{
				int length = reader.ReadInt32();
				// A negative length is rejected before anything is read.
				if (length < 0)
					throw new InvalidDataException("Длина строки отрицательна.");
				var bytes = reader.ReadBytes(length);
				// ReadBytes returns fewer bytes at the end of the data instead of throwing. For
				// example, a length of 10 with 4 bytes left gives 4 bytes, which is turned into
				// EndOfStreamException and then, by Wrap, into InvalidDataException.
				if (bytes.Length != length)
					throw new EndOfStreamException();
				return Encoding.UTF8.GetString(bytes);
			});
		}

		/// <summary>
		/// Читает значение с кодом типа.
		/// </summary>
		public object Read()
		{
			var type = (VarEnum)Wrap(() => reader.ReadInt16());
			if (type == VarEnum.VT_EMPTY)
				return null;
			if (type == VarEnum.VT_NULL)
				return DBNull.Value;
			// The flag is removed to get the element type; for example, VT_ARRAY | VT_I4 (0x2003)
			// reads an array of Int32.
			if ((type & VarEnum.VT_ARRAY) != 0)
				return ReadArray(type & ~VarEnum.VT_ARRAY);
			return ReadWithoutType(type);
		}

		private Array ReadArray(VarEnum elementType)
		{
			return Wrap(() =>
			{
				// The stored element size is skipped, because the element type alone decides how
				// many bytes each element uses.
				reader.ReadInt32(); // размер элемента
				int rank = reader.ReadInt32();
				// A rank above 32 is beyond what the runtime allows for an array.
				if (rank < 1 || rank > 32)
					throw new InvalidDataException("Неверная размерность массива.");
				var lengths = new int[rank];
				var lowerBounds = new int[rank];
				for (int dim = 0; dim < rank; dim++)
				{
					lowerBounds[dim] = reader.ReadInt32();
					// Each dimension is stored as a lower and an upper bound, both inclusive.
					// Lower 1 and upper 3 give length 3, and an upper bound one below the lower
					// one gives an empty dimension.
					lengths[dim] = reader.ReadInt32() - lowerBounds[dim] + 1;
					if (lengths[dim] < 0)
						throw new InvalidDataException("Неверные границы массива.");
				}

				var clrType = ToType(elementType);
				// A zero-based one-dimensional byte array is read in a single call, and its length
				// is checked as in ReadString.
				if (clrType == typeof(byte) && rank == 1 && lowerBounds[0] == 0)
				{
					var bytes = reader.ReadBytes(lengths[0]);
					if (bytes.Length != lengths[0])
						throw new EndOfStreamException();
					return (Array)bytes;
				}

				// A zero-based single dimension becomes a plain T[], so callers can cast it
				// directly, for example to int[]. Any other shape keeps its stored lower bounds.
				var array = rank == 1 && lowerBounds[0] == 0
					? Array.CreateInstance(clrType, lengths[0])
					: Array.CreateInstance(clrType, lengths, lowerBounds);
				// The index works like an odometer. For a 2×2 zero-based array it visits [0,0],
				// [0,1], [1,0], [1,1], and after the last element it wraps back to the lower
				// bounds. An empty array reads no elements.
				var index = (int[])lowerBounds.Clone();
				for (long i = 0; i < array.LongLength; i++)
				{
					array.SetValue(ReadWithoutType(elementType), index);
					// Порядок элементов как в foreach записи: последнее измерение меняется быстрее.
					for (int dim = rank - 1; dim >= 0; dim--)
					{
						if (++index[dim] < lowerBounds[dim] + lengths[dim])
							break;
						index[dim] = lowerBounds[dim];
					}
				}
				return array;
			});
		}

		private object ReadWithoutType(VarEnum type)
		{
			return Wrap<object>(() =>
			{
				switch (type)
				{
					// A Boolean takes one byte, and every number is little-endian.
					case VarEnum.VT_BOOL: return reader.ReadBoolean();
					case VarEnum.VT_I1: return reader.ReadSByte();
					case VarEnum.VT_UI1: return reader.ReadByte();
					case VarEnum.VT_I2: return reader.ReadInt16();
					case VarEnum.VT_UI2: return reader.ReadUInt16();
					case VarEnum.VT_I4: return reader.ReadInt32();
					case VarEnum.VT_UI4: return reader.ReadUInt32();
					case VarEnum.VT_I8: return reader.ReadInt64();
					// The eight bytes are read as Int64 and cast without overflow checks, so
					// values above long.MaxValue keep their bit pattern.
					case VarEnum.VT_UI8: return (ulong)reader.ReadInt64();
					case VarEnum.VT_R4: return reader.ReadSingle();
					case VarEnum.VT_R8: return reader.ReadDouble();
					case VarEnum.VT_DECIMAL: return reader.ReadDecimal();
					// FromOADate throws ArgumentException for values outside the OLE date range,
					// and Wrap does not convert that exception.
					case VarEnum.VT_DATE: return DateTime.FromOADate(reader.ReadDouble());
					case VarEnum.VT_BSTR: return ReadString();
				}
				// An unknown code ends reading, because its data width cannot be known and later
				// values could not be located.
				throw new InvalidDataException(string.Format("Неизвестный тип значения {0}.", type));
			});
		}

		/// <summary>
		/// The element type is checked here before any element is read, so an unsupported array
		/// fails before it uses any data.
		/// </summary>
		private static Type ToType(VarEnum type)
		{
			switch (type)
			{
				case VarEnum.VT_BOOL: return typeof(bool);
				case VarEnum.VT_I1: return typeof(sbyte);
				case VarEnum.VT_UI1: return typeof(byte);
				case VarEnum.VT_I2: return typeof(short);
				case VarEnum.VT_UI2: return typeof(ushort);
				case VarEnum.VT_I4: return typeof(int);
				case VarEnum.VT_UI4: return typeof(uint);
				case VarEnum.VT_I8: return typeof(long);
				case VarEnum.VT_UI8: return typeof(ulong);
				case VarEnum.VT_R4: return typeof(float);
				case VarEnum.VT_R8: return typeof(double);
				case VarEnum.VT_DECIMAL: return typeof(decimal);
				case VarEnum.VT_DATE: return typeof(DateTime);
				case VarEnum.VT_BSTR: return typeof(string);
			}
			throw new InvalidDataException(string.Format("Неизвестный тип элемента массива {0}.", type));
		}

		/// <summary>
		/// Only EndOfStreamException is converted. InvalidDataException thrown inside, including by
		/// a nested Wrap, passes through unchanged.
		/// </summary>
		private static T Wrap<T>(Func<T> read)
		{
			try
			{
				return read();
			}
			catch (EndOfStreamException)
			{
				throw new InvalidDataException("Данные набора значений обрываются.");
			}
		}
	}
}
