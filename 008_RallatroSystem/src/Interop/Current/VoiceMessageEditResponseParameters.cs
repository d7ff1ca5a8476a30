/*
 * Serializable response that carries a single voice message object.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class VoiceMessageEditResponseParameters
    {
        public VoiceMessageObject VoiceMessage;
    }
}
