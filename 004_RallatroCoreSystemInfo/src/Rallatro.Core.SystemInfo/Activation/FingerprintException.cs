/*
 * Exception type raised when a machine fingerprint cannot be built; it carries only a message.
 */
using System;

namespace Rallatro.Activation
{
    public class FingerprintException : Exception
    {
        public FingerprintException(string message) : base(message) { }
    }
}
