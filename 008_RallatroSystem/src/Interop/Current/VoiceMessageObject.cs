/*
 * Serializable voice message with an id, a title, text and audio bytes, all of which outside code
 * can read but cannot set.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class VoiceMessageObject
    {
        public int Id
        {
            get;
            private set;
        }

        public string Title
        {
            get;
            private set;
        }

        public string Text
        {
            get;
            private set;
        }

        public byte[] Audio
        {
            get;
            private set;
        }

        /// <summary>
        /// The public constructor leaves every property at its default value; only code in the same
        /// assembly can fill them, through the internal constructor.
        /// </summary>
        public VoiceMessageObject()
        {
        }

        internal VoiceMessageObject(int id, string title, string text, byte[] audio)
        {
            Id = id;
            Title = title;
            Text = text;
            Audio = audio;
        }
    }
}
