using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Rallatro.Activation;
using Rallatro.UpdateService;

namespace Rallatro.License
{
	/// <summary>
	/// Читает блок лицензии базы данных и проверяет его подпись ключом производителя
	/// (ресурс Rallatro.UpdateService.Resources.ValidateLicensePublicKey.xml) и отпечаток компьютера.
	/// </summary>
	/// <remarks>
	/// Блок: Int32 длина данных, данные, подпись RSA-SHA1 данных (остаток блока).
	/// Данные: Int32 длина и байты отпечатка компьютера, Byte тип лицензии, Int32 серийный номер, Int32 номер лицензии,
	/// Double дата окончания лицензии (OADate, 0 — бессрочная), Double дата окончания подписки (OADate).
	/// </remarks>
	internal static class LicenseReader
	{
		/// <summary>
		/// Возвращает сведения о лицензии из подписанного блока.
		/// </summary>
		/// <param name="licenseBlob">Блок лицензии из таблицы Version.</param>
		/// <param name="fingerprint">Отпечаток компьютера, на котором установлен продукт.</param>
		/// <exception cref="InvalidLicenseException">Блок поврежден, подпись не подтверждается или лицензия выдана для другого компьютера.</exception>
		public static LicenseInformation ParseLicenseBlob(byte[] licenseBlob, byte[] fingerprint)
		{
			byte[] data;
			byte[] signature;
			try
			{
				int length = BitConverter.ToInt32(licenseBlob, 0);
				data = new byte[length];
				Array.Copy(licenseBlob, 4, data, 0, length);
				signature = licenseBlob.Skip(4 + length).ToArray();
			}
			catch (Exception ex) when (ex is ArgumentException || ex is OverflowException)
			{
				throw new InvalidLicenseException("Блок лицензии поврежден.");
			}

			using (var rsa = LoadPublicKey())
			{
				if (signature.Length == 0 || !rsa.VerifyData(data, new SHA1CryptoServiceProvider(), signature))
					throw new InvalidLicenseException("Подпись лицензии не подтверждена.");
			}

			try
			{
				using (var reader = new BinaryReader(new MemoryStream(data)))
				{
					var licenseFingerprint = reader.ReadBytes(reader.ReadInt32());
					if (!licenseFingerprint.SequenceEqual(fingerprint))
						throw new InvalidLicenseException("Лицензия выдана для другого компьютера.");

					var license = new LicenseInformation
					{
						LicenseType = (RallatroLicenseType)reader.ReadByte(),
						SerialNumber = reader.ReadInt32(),
						LicenseNumber = reader.ReadInt32(),
					};
					double expireDate = reader.ReadDouble();
					license.ExpireDate = expireDate == 0 ? DateTime.MinValue : DateTime.FromOADate(expireDate);
					license.SubscriptionExpireDate = DateTime.FromOADate(reader.ReadDouble());
					return license;
				}
			}
			catch (Exception ex) when (ex is EndOfStreamException || ex is ArgumentException)
			{
				throw new InvalidLicenseException("Блок лицензии поврежден.");
			}
		}

		private static RSACryptoServiceProvider LoadPublicKey()
		{
			using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Rallatro.UpdateService.Resources.ValidateLicensePublicKey.xml"))
			{
				if (stream == null)
					throw new InvalidLicenseException("Не удалось загрузить ключ для проверки лицензии.");
				using (var reader = new StreamReader(stream, Encoding.UTF8))
				{
					var rsa = new RSACryptoServiceProvider();
					rsa.FromXmlString(reader.ReadToEnd());
					return rsa;
				}
			}
		}
	}
}
