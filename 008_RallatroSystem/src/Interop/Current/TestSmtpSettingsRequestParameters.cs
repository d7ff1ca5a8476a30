/*
 * Serializable request that carries a target email address and the messaging settings to test
 * against it.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class TestSmtpSettingsRequest
    {
        public string EmailAddress;
        public SystemParametersMessaging Messaging;
    }
}
