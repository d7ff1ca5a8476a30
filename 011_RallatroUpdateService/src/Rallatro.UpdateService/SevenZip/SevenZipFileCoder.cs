using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
	/// <summary>
	/// Распаковывает файлы дистрибутива, сжатые LZMA (формат .7zip источника обновлений:
	/// 5 байт свойств кодера, Int64 размер исходных данных, сжатые данные).
	/// </summary>
	internal static class SevenZipFileCoder
	{
		/// <summary>
		/// Распаковывает поток <paramref name="inStream"/> с текущей позиции в поток <paramref name="outStream"/>.
		/// </summary>
		/// <exception cref="InvalidParamException">Нет заголовка LZMA или свойства кодера неверны.</exception>
		/// <exception cref="DataErrorException">Сжатые данные повреждены.</exception>
		public static void ExtractFile(Stream inStream, Stream outStream)
		{
			var properties = new byte[5];
			var sizeBytes = new byte[8];
			if (inStream.Read(properties, 0, 5) != 5 || inStream.Read(sizeBytes, 0, 8) != 8)
				throw new InvalidParamException();
			long outSize = BitConverter.ToInt64(sizeBytes, 0);

			LzmaStream lzma;
			try
			{
				lzma = LzmaStream.Create(properties, inStream, inStream.Length - inStream.Position, outSize, true);
			}
			catch (Exception ex) when (!(ex is IOException))
			{
				throw new InvalidParamException();
			}

			try
			{
				using (lzma)
				{
					lzma.CopyTo(outStream);
				}
			}
			catch (Exception ex) when (!(ex is IOException) || ex.GetType().Name == "DataErrorException")
			{
				throw new DataErrorException();
			}
			if (outSize >= 0 && outStream.CanSeek && outStream.Length < outSize)
				throw new DataErrorException();
		}
	}

	/// <summary>
	/// Сжатые данные повреждены.
	/// </summary>
	internal class DataErrorException : ApplicationException
	{
		public DataErrorException() : base("Ошибка в сжатых данных.") { }
	}

	/// <summary>
	/// Свойства кодера LZMA заданы неверно.
	/// </summary>
	internal class InvalidParamException : ApplicationException
	{
		public InvalidParamException() : base("Неверные свойства сжатия.") { }
	}
}
