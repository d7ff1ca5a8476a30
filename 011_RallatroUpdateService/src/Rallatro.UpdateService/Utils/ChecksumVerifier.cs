/*
 * Compares a file's SHA-1 hash with an expected checksum. Any failure, including an unreadable
 * file, becomes an UpdateException that names the file.
 */
using System;
using System.Linq;
using Rallatro.UpdateService.Core;

namespace Rallatro.UpdateService.Utils
{
	internal static class ChecksumVerifier
	{
		internal static bool VerifyFile(string fileName, byte[] checksum)
		{
			try
			{
				// A null checksum makes SequenceEqual throw, and that is wrapped as well.
				return ChecksumCalculator.CalculateFileSHA1(fileName).SequenceEqual(checksum);
			}
			catch (Exception ex)
			{
				throw new UpdateException($"Не удалось вычислить контрольную сумму для файла {fileName}. {ex.Message}");
			}
		}
	}
}
