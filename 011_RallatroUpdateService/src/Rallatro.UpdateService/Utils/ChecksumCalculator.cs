/*
 * Computes SHA-1 hashes of a byte array or of a file's contents. The file is opened read-only, and
 * other readers may share it.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Rallatro.UpdateService.Utils
{
	internal static class ChecksumCalculator
	{
		/// <summary>
		/// Throws ArgumentNullException on null data. An empty array still yields the 20-byte hash.
		/// </summary>
		public static byte[] CalculateDataSHA1(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			using SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider();
			return sha1Provider.ComputeHash(data);
		}

		/// <summary>
		/// Rejects null and empty names before opening. A missing or locked file throws from the
		/// FileStream constructor.
		/// </summary>
		public static byte[] CalculateFileSHA1(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			if (fileName.Length == 0)
			{
				throw new ArgumentException("Имя файла не может быть пустым.", "fileName");
			}
			using FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			using SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider();
			return sha1Provider.ComputeHash(stream);
		}
	}
}
