/*
 * Checks that a hand-written product manifest, filled in through string.Format placeholders, is
 * parsed into the typed manifest classes. It also checks that the same manifest is refused when
 * the caller expects a different processor architecture than the one it declares. Make produces
 * the bytes for both tests and is internal, so other tests in the assembly can reuse it.
 */
using System;
using System.Text;
using Rallatro.UpdateService.Core;
using Xunit;

namespace Rallatro.Tests.UpdateService
{
	/// <summary>
	/// Разбор манифеста обновления продукта, составленного вручную.
	/// </summary>
	public class ManifestParserTest
	{
		/// <summary>
		/// Format template: {0} is the build (product attribute, changelog entry, script attribute
		/// and script location), {1} the file size and {2} the checksum. The file element and its
		/// distribution element both receive the same size and checksum. The template contains no
		/// literal braces, so string.Format accepts it as is. The declared architecture is x86.
		/// </summary>
		internal const string ProductManifest = @"<?xml version=""1.0"" encoding=""utf-8""?>
<manifest processorArchitecture=""x86"">
  <product build=""{0}"" version=""5.1"" date=""2024-05-17T00:00:00"">
    <changelog>
      <entry><build>{0}</build><version>5.1</version><date>2024-05-17T00:00:00</date><releaseNotes>Исправления.</releaseNotes></entry>
    </changelog>
    <component name=""Client"">
      <fileSystem>
        <file name=""Client\Rallatro.Client.exe"" condition=""NewerVersionOrSizeDifferent"">
          <size>{1}</size>
          <checksum>{2}</checksum>
          <lastWriteTime>2024-05-16T12:00:00</lastWriteTime>
          <distribution><location>Client\Rallatro.Client.exe</location><type>OriginalFile</type><size>{1}</size><checksum>{2}</checksum></distribution>
        </file>
        <obsolete type=""file"" path=""Client\Old.dll"" />
      </fileSystem>
      <applications><process>Rallatro.Client.exe</process></applications>
    </component>
    <component name=""Server"">
      <dataBase>
        <script build=""{0}""><distribution><location>Database\{0}.sql.7zip</location><type>LZMA</type><size>10</size><checksum>00</checksum></distribution></script>
      </dataBase>
    </component>
  </product>
</manifest>";

		/// <summary>
		/// Encodes to UTF-8 to agree with the XML declaration. For example, Make(1234, 3, c) yields
		/// build 1234 and size 3 in both size elements.
		/// </summary>
		internal static byte[] Make(int build, long size, string checksum)
		{
			return Encoding.UTF8.GetBytes(string.Format(ProductManifest, build, size, checksum));
		}

		[Fact]
		public void ProductManifest_IsReadIntoXsdClasses()
		{
			// The expected architecture x86 matches the manifest's processorArchitecture
			// attribute, so parsing succeeds.
			var manifest = ManifestParser.ParseProductManifest(Make(1234, 3, "a9993e364706816aba3e25717850c26c9cd0d89d"),
				ManifestParser.ManifestEncoding, ProcessorArchitectureType.x86);

			var product = manifest.Product;
			Assert.Equal(1234, product.Build);
			Assert.Equal("5.1", product.Version);
			Assert.Equal(new DateTime(2024, 5, 17), product.Date);
			Assert.Equal("Исправления.", product.Changelog.Entries[0].ReleaseNotes);
			// The two components are Client, which has a file system, and Server, which has
			// database scripts; the indexes below rely on this document order.
			Assert.Equal(2, product.Components.Length);

			var file = product.Components[0].FileSystem.Files[0];
			Assert.Equal(@"Client\Rallatro.Client.exe", file.Name);
			Assert.Equal("NewerVersionOrSizeDifferent", file.Condition);
			Assert.Equal(3, file.Size);
			Assert.Equal("OriginalFile", file.Distribution.Type);
			Assert.Equal("file", product.Components[0].FileSystem.ObsoleteList[0].Type);
			Assert.Equal(@"Client\Old.dll", product.Components[0].FileSystem.ObsoleteList[0].Path);
			Assert.Equal("Rallatro.Client.exe", product.Components[0].Applications.Processes[0]);

			var script = product.Components[1].DataBase.Scripts[0];
			Assert.Equal(1234, script.Build);
			Assert.Equal("LZMA", script.Distribution.Type);
			// Shows that {0} is substituted inside the path too: Database\{0}.sql.7zip becomes
			// Database\1234.sql.7zip.
			Assert.Equal(@"Database\1234.sql.7zip", script.Distribution.Location);
		}

		[Fact]
		public void ManifestForOtherArchitecture_IsRefused()
		{
			// The manifest still declares x86, but amd64 is requested, so the parser throws
			// instead of returning a manifest.
			var ex = Assert.Throws<InvalidManifestException>(() => ManifestParser.ParseProductManifest(
				Make(1234, 3, "00"), ManifestParser.ManifestEncoding, ProcessorArchitectureType.amd64));

			// The error text has to name the requested architecture.
			Assert.Contains("amd64", ex.Message);
		}
	}
}
