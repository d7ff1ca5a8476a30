/*
 * Chooses the fingerprint factory for the running OS. Windows and Linux each get their own
 * factory, and on any other platform Get throws PlatformNotSupportedException.
 */
using System;
using System.Runtime.InteropServices;

namespace Rallatro.Fingerprints
{
    public static class FingerprintFactoryProvider
    {
        public static IFingerprintFactory Get()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return new WindowsFingerprintFactory();
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                return new LinuxFingerprintFactory();

            throw new PlatformNotSupportedException("Not available on this platform.");
        }
    }
}
