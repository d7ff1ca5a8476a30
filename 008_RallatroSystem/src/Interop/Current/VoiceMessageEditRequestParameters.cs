/*
 * Serializable request for voice message operations, where the action chooses listing, reading
 * properties, insert, update or delete; the id is nullable.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class VoiceMessageEditRequestParameters
    {
        /// <summary>
        /// The members have no explicit values, so GetList is 0 and becomes the default action of a
        /// new request.
        /// </summary>
        public enum ActionType
        {
            GetList,
            GetProperties,
            Insert,
            Update,
            Delete
        }

        public Int32? Id;
        public ActionType Action;
        public string Title;
        public string Text;
        public byte[] AudioData;
    }
}
