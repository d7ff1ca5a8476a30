/*
 * Contract for a source that returns the current machine's fingerprint bytes.
 */
namespace Rallatro.Fingerprints
{
    public interface IFingerprintFactory
    {
        byte[] Get();
    }
}
