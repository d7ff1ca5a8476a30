/*
 * Windows factory that delegates to Fingerprint.Create.
 */
using Rallatro.Activation;

namespace Rallatro.Fingerprints
{
    internal class WindowsFingerprintFactory : IFingerprintFactory
    {
        public byte[] Get() => Fingerprint.Create();
    }
}
