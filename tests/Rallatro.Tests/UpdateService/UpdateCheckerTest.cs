/*
 * Builds a fake installed product for UpdateChecker: a temporary root directory holding a
 * three-byte client file and an agent copy, plus an HKLM key with build 1234. It also builds a
 * directory update source with an updater manifest. Each test writes its own LZMA-compressed
 * product manifest into the source, then calls Check. Dispose removes the product key, removes the
 * vendor key if nothing else is left in it, and deletes both directories. The Registry collection
 * stops these tests from running in parallel with other registry users.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Rallatro.UpdateService.Core;
using Xunit;

namespace Rallatro.Tests.UpdateService
{
	/// <summary>
	/// Проверка обновлений в источнике-папке (file://) с манифестами, составленными вручную,
	/// для продукта, записанного в реестр (Mono хранит HKLM в своем файловом реестре).
	/// </summary>
	[Collection("Registry")]
	public class UpdateCheckerTest : IDisposable
	{
		private const string ProductKey = @"SOFTWARE\RALLATRO\RALLATRO_UCHET";
		private const string ClientFile = @"Client\Rallatro.Client.exe";
		/// <summary>
		/// xUnit creates a new instance per test, so the Guid suffix gives each test fresh root and
		/// source directories.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "rallatro-product-" + Guid.NewGuid().ToString("N"));
		private readonly string source = Path.Combine(Path.GetTempPath(), "rallatro-source-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The source keeps its manifests in a subfolder named after this architecture, and the
		/// manifests declare the same value, so they match on whatever machine runs the tests.
		/// </summary>
		private readonly string arch = InstalledProduct.GetUpdaterProcessorArchitecture().ToString();

		public UpdateCheckerTest()
		{
			// Установленный продукт: сборка 1234, компонент "Клиент" с одним файлом, агент обновления той же версии, что служба.
			Directory.CreateDirectory(root);
			System.IO.File.WriteAllText(Path.Combine(root, ClientFile), "abc");
			// The agent file is the assembly that contains InstalledProduct.
			System.IO.File.Copy(typeof(InstalledProduct).Assembly.Location, Path.Combine(root, @"Updater\Rallatro.UpdateAgent.exe"));
			using (var key = Registry.LocalMachine.CreateSubKey(ProductKey))
			{
				key.SetValue("RootDirectory", root);
				key.SetValue("Build", 1234);
				key.SetValue("Version", "5.0");
				key.SetValue("Date", "2024-01-10T00:00:00");
				key.CreateSubKey(@"Components\Client").Dispose();
			}

			Directory.CreateDirectory(Path.Combine(source, arch));
			// The updater manifest reports the value of GetUpdateServiceVersion as its version.
			System.IO.File.WriteAllText(Path.Combine(source, arch, "Rallatro-UpdaterManifest.xml"),
				$@"<manifest processorArchitecture=""{arch}""><updater><version>{InstalledProduct.GetUpdateServiceVersion()}</version><signature>AQID</signature>
<distribution><location>Rallatro.SelfUpdate.exe</location><type>OriginalFile</type><size>1</size><checksum>00</checksum></distribution></updater></manifest>");
		}

		public void Dispose()
		{
			Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
			// The vendor key is removed only when it has no subkeys and no values, so anything
			// else stored there is kept.
			using (var vendor = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALLATRO"))
				if (vendor != null && vendor.SubKeyCount == 0 && vendor.ValueCount == 0)
					Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\RALLATRO", false);
			Directory.Delete(root, true);
			Directory.Delete(source, true);
		}

		private void WriteProductManifest(int build, string fileContents)
		{
			// Size and checksum are computed from the same UTF-8 bytes. The checksum is SHA1, and
			// BitConverter renders it as hex pairs with the dashes stripped. For "abcd" the size
			// is 4.
			var bytes = Encoding.UTF8.GetBytes(fileContents);
			string checksum;
			using (var sha1 = System.Security.Cryptography.SHA1.Create())
				checksum = BitConverter.ToString(sha1.ComputeHash(bytes)).Replace("-", "");
			var manifest = $@"<manifest processorArchitecture=""{arch}""><product build=""{build}"" version=""5.1"" date=""2024-05-17T00:00:00"">
<component name=""Client""><fileSystem><file name=""{ClientFile}"" condition=""NewerVersionOrSizeDifferent""><size>{bytes.Length}</size><checksum>{checksum}</checksum>
<distribution><location>{ClientFile}</location><type>OriginalFile</type><size>{bytes.Length}</size><checksum>{checksum}</checksum></distribution></file></fileSystem></component>
</product></manifest>";
			// Манифест продукта в источнике сжат LZMA (Rallatro-ProductManifest.xml.7zip).
			System.IO.File.WriteAllBytes(Path.Combine(source, arch, "Rallatro-ProductManifest.xml.7zip"), LzmaTest.Compress(Encoding.UTF8.GetBytes(manifest)));
		}

		private Task<CheckResult> Check()
		{
			// Gathered after the constructor has written the registry and files, so it sees build
			// 1234 and the "abc" client file.
			var checker = new UpdateChecker(InstalledProduct.GatherInformation(), null);
			return checker.Check(new List<UpdateSource> { new UpdateSourceDirectory(new Uri(source).LocalPath) });
		}

		[Fact]
		public async Task NewerBuildWithChangedFile_IsFound()
		{
			// Build 1235 is newer than the installed 1234, and "abcd" (4 bytes) differs in size
			// from the installed "abc" (3 bytes).
			WriteProductManifest(1235, "abcd");

			var result = await Check();

			Assert.Equal(CheckResultCode.ProductUpdateAvailable, result.Code);
			var info = ((CheckResultProductUpdateAvailable)result).UpdateInformation;
			Assert.Equal(1235, info.Version.Build);
			Assert.Equal(ClientFile, info.ProductUpdate.FileList[0].Name);
			// 4 is the distribution size of the single changed client file.
			Assert.Equal(4, info.DownloadList.TotalSize);
		}

		[Fact]
		public async Task EqualBuildWithSameFiles_IsNotFound()
		{
			// Same build and same "abc" content, so the size and checksum match the installed
			// file.
			WriteProductManifest(1234, "abc");

			var result = await Check();

			Assert.Equal(CheckResultCode.NoUpdatesFound, result.Code);
		}
	}
}
