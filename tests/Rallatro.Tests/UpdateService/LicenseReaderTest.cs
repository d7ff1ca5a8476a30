/*
 * Builds a license blob the way LicenseReader reads it: a length-prefixed data block followed by
 * its RSA signature. The signature is made with a newly generated key, not the manufacturer's, so
 * ParseLicenseBlob must reject it. The fingerprint passed to the reader matches the one inside the
 * data, so only the signature check can fail.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Rallatro.License;
using Rallatro.UpdateService;
using Xunit;

namespace Rallatro.Tests.UpdateService
{
	/// <summary>
	/// Проверка блока лицензии базы данных ключом производителя.
	/// </summary>
	public class LicenseReaderTest
	{
		[Fact]
		public void LicenseBlobSignedWithForeignKey_IsNoLicense()
		{
			var fingerprint = new byte[] { 1, 2, 3, 4 };
			byte[] data;
			using (var stream = new MemoryStream())
			using (var writer = new BinaryWriter(stream))
			{
				// Fields in order: fingerprint length and bytes, a type byte, two ints, a double 0
				// and an expiry as an OLE date. Together that is 4+4+1+4+4+8+8 = 33 bytes.
				writer.Write(fingerprint.Length);
				writer.Write(fingerprint);
				writer.Write((byte)2); // коммерческая
				writer.Write(1001);
				writer.Write(7);
				writer.Write(0d);
				writer.Write(new DateTime(2099, 1, 1).ToOADate());
				writer.Flush();
				data = stream.ToArray();
			}
			byte[] signature;
			// A fresh 2048-bit key signs with SHA1. The signature is 256 bytes.
			using (var foreignKey = new RSACryptoServiceProvider(2048))
				signature = foreignKey.SignData(data, new SHA1CryptoServiceProvider());

			// Layout: 4-byte data length, data, signature. For these fields that is 4 + 33 + 256 =
			// 293 bytes.
			var blob = new byte[4 + data.Length + signature.Length];
			BitConverter.GetBytes(data.Length).CopyTo(blob, 0);
			data.CopyTo(blob, 4);
			signature.CopyTo(blob, 4 + data.Length);

			// The error must be the unconfirmed-signature message, not a parse error.
			var ex = Assert.Throws<InvalidLicenseException>(() => LicenseReader.ParseLicenseBlob(blob, fingerprint));
			Assert.Equal("Подпись лицензии не подтверждена.", ex.Message);
		}
	}
}
