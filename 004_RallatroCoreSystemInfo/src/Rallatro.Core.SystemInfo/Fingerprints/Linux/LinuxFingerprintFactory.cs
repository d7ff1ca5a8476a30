/*
 * Builds a Linux machine fingerprint from the output of the hostid command and the address file of
 * the eth0 interface. Each value is SHA-1 hashed on its own, and the two digests are concatenated
 * with the host id first. A missing eth0 address, a hostid run longer than 10 seconds, or a
 * nonzero exit code each ends in FingerprintException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Rallatro.Activation;

namespace Rallatro.Fingerprints
{
    internal class LinuxFingerprintFactory : IFingerprintFactory
    {
        public byte[] Get()
        {
            var id = GetHostId();
            // Only eth0 is read, so a machine whose interface has a different name gets no
            // fingerprint.
            var mac = GetMacAddress("eth0");

            if (string.IsNullOrEmpty(mac))
                throw new FingerprintException("Не найден сетевой интерфейс eth0");

            using (var sha = SHA1.Create())
            {
                var hash1 = sha.ComputeHash(Encoding.ASCII.GetBytes(id));
                var hash2 = sha.ComputeHash(Encoding.ASCII.GetBytes(mac));
                // Each SHA-1 digest is 20 bytes, so the result is 40 bytes: bytes 0–19 come from
                // the host id and bytes 20–39 from the MAC.
                var result = new byte[hash1.Length + hash2.Length];

                Buffer.BlockCopy(hash1, 0, result, 0, hash1.Length);
                Buffer.BlockCopy(hash2, 0, result, hash1.Length, hash2.Length);

                return result;
            }
        }

        private string GetHostId()
        {
            var start = new ProcessStartInfo
            {
                FileName = "hostid",
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };

            using var process = Process.Start(start);
            // The timeout is 10000 ms, and the exit code is checked only after the process has
            // finished.
            if (!process.WaitForExit(10000))
                throw new FingerprintException("hostid dit not finish in 10s");

            if (process.ExitCode != 0)
                throw new FingerprintException($"hostid finished abnormally with exit code = {process.ExitCode}");

            // The output is returned untrimmed, so its exact text, whitespace included, is what
            // gets hashed.
            return process.StandardOutput.ReadToEnd();
        }

        private string GetMacAddress(string networkInterface)
        {
            try
            {
                // Any read failure, such as a missing interface directory, becomes null, which Get
                // turns into FingerprintException.
                return File.ReadAllText($"/sys/class/net/{networkInterface}/address");
            }
            catch
            {
                return null;
            }
        }
    }
}
