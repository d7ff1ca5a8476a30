/*
 * Checks that DownloadDirectory unpacks LZMA-packed distribution files and reports truncated ones.
 * Compress builds the packed format: encoder properties, an 8-byte uncompressed length, then the
 * LZMA stream. WriteDistribution puts the bytes in the x86 subfolder of a per-test temp root and
 * returns a matching UpdateDistributionEntry. One test round-trips a script; the other cuts the
 * packed file in half. Dispose deletes the root.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Rallatro.UpdateService.Core;
using SharpCompress.Compressors.LZMA;
using Xunit;

namespace Rallatro.Tests.UpdateService
{
	/// <summary>
	/// Чтение файлов дистрибутива, сжатых LZMA, из папки загрузки.
	/// </summary>
	public class LzmaTest : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets its own folder, and
		/// Dispose removes it.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "rallatro-lzma-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			if (Directory.Exists(root))
				Directory.Delete(root, true);
		}

		/// <summary>
		/// Сжимает данные в формат .7zip источника: 5 байт свойств, Int64 размер, данные LZMA.
		/// </summary>
		internal static byte[] Compress(byte[] data)
		{
			// The LZMA stream is disposed before compressed is read, so its final bytes are
			// flushed. Properties are read while the stream is still open.
			using (var output = new MemoryStream())
			{
				var compressed = new MemoryStream();
				byte[] properties;
				using (var lzma = LzmaStream.Create(new LzmaEncoderProperties(), false, compressed))
				{
					lzma.Write(data, 0, data.Length);
					properties = lzma.Properties;
				}
				output.Write(properties, 0, properties.Length);
				// The uncompressed length uses BitConverter's byte order, so the reader must use
				// the same order.
				output.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
				var bytes = compressed.ToArray();
				output.Write(bytes, 0, bytes.Length);
				return output.ToArray();
			}
		}

		private UpdateDistributionEntry WriteDistribution(byte[] contents)
		{
			Directory.CreateDirectory(Path.Combine(root, "x86"));
			File.WriteAllBytes(Path.Combine(root, "x86", "1234.sql.7zip"), contents);
			// The entry names the file written above, marks it as LZMA and records its packed
			// size.
			return new UpdateDistributionEntry(ProcessorArchitectureType.x86, "1234.sql.7zip", UpdateDistributionType.LZMA, contents.Length, new byte[20]);
		}

		[Fact]
		public void LzmaDistributionFile_IsUnpacked()
		{
			// 200 repeats make a script long enough that the packed file is much smaller than the
			// original.
			var script = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("UPDATE Version SET Build = 1234\r\nGO\r\n", 200)));
			var entry = WriteDistribution(Compress(script));

			using (var stream = new DownloadDirectory(root).OpenDistributionFileStream(entry))
			using (var unpacked = new MemoryStream())
			{
				stream.CopyTo(unpacked);
				Assert.Equal(script, unpacked.ToArray());
			}
		}

		[Fact]
		public void TruncatedLzmaFile_IsReportedAsIOException()
		{
			var packed = Compress(Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("SELECT 1\r\nGO\r\n", 500))));
			// Only the first half is kept. If packed were 100 bytes, 50 remain: the 13 header
			// bytes are intact and the data is cut short.
			var entry = WriteDistribution(packed.Take(packed.Length / 2).ToArray());

			// The truncation must be detected while the file is being opened, because nothing is
			// read from the stream.
			Assert.Throws<IOException>(() => new DownloadDirectory(root).OpenDistributionFileStream(entry));
		}
	}
}
