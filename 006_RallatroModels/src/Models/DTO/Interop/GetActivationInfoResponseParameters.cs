/*
 * Activation info made up of fingerprint bytes and an in-container flag.
 */
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class GetActivationInfoResponseParameters
    {
        public byte[] Fingerprint { get; set; }

        public bool InContainer { get; set; }
    }
}
