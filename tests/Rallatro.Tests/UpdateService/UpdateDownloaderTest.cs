/*
 * Puts a file in the x86 subfolder of a directory source whose contents do not match the entry's
 * expected SHA1, then runs UpdateDownloader. The test checks that the download throws a checksum
 * error and leaves no copy in the download directory. Dispose deletes the download folder only if
 * it was created.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Rallatro.UpdateService.Core;
using Xunit;

namespace Rallatro.Tests.UpdateService
{
	/// <summary>
	/// Загрузка файлов обновления из источника-папки в папку загрузки с проверкой SHA1.
	/// </summary>
	public class UpdateDownloaderTest : IDisposable
	{
		private readonly string source = Path.Combine(Path.GetTempPath(), "rallatro-source-" + Guid.NewGuid().ToString("N"));
		private readonly string download = Path.Combine(Path.GetTempPath(), "rallatro-download-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Directory.Delete(source, true);
			if (Directory.Exists(download))
				Directory.Delete(download, true);
		}

		[Fact]
		public async Task FileWithWrongChecksum_IsRefusedAndDeleted()
		{
			Directory.CreateDirectory(Path.Combine(source, "x86"));
			File.WriteAllText(Path.Combine(source, "x86", "Rallatro.Client.exe"), "damaged");
			// The expected hash is taken from "original" while the source file holds "damaged".
			// The entry's size 7 matches the file's length, so only the checksum differs.
			byte[] expected;
			using (var sha1 = SHA1.Create())
				expected = sha1.ComputeHash(Encoding.UTF8.GetBytes("original"));
			var entry = new UpdateDistributionEntry(ProcessorArchitectureType.x86, "Rallatro.Client.exe", UpdateDistributionType.OriginalFile, 7, expected);
			var downloader = new UpdateDownloader(new DownloadList(new[] { entry }), new UpdateSourceDirectory(source), new DownloadDirectory(download));

			var ex = await Assert.ThrowsAsync<UpdateException>(() => downloader.Download());

			Assert.Contains("Неверная контрольная сумма", ex.Message);
			// The file that failed verification must not remain in the download folder.
			Assert.False(File.Exists(Path.Combine(download, "x86", "Rallatro.Client.exe")));
		}
	}
}
