using System;
using System.Runtime.Serialization;
using Rallatro.Administration;

namespace Rallatro.Networking
{
    /// <summary>
    /// Исключение, вызывается при разрыве соединения сервером по причине которую
    /// позволяет определить клиент.
    /// </summary>
    [Serializable]
    public class RequestDisconnectException : RequestConnectionException
    {
        /// <summary>
        /// Код причины разрыва соединения.
        /// </summary>
        public DisconnectionCode DisconnectionCode { get; private set; }

        /// <summary>
        /// Inicializuje novou <see cref="RequestDisconnectException"/> instanci se zadanou zprávou a kódem důvodu odpojení.
        /// </summary>
        /// <param name="message">Zpráva o chybě.</param>
        /// <param name="disconnectionCode">Kód důvodu odpojení.</param>
        internal RequestDisconnectException(string message, DisconnectionCode disconnectionCode)
            : base(message)
        {
            // Fixed at construction; the setter is private, so the code cannot change afterwards.
            DisconnectionCode = disconnectionCode;
        }

        /// <summary>
        /// Inicializuje novou <see cref="RequestDisconnectException"/> instanci s konkrétními serializačními informacemi a kontextem streamingu.
        /// </summary>
        /// <param name="info">Serializační information.</param>
        /// <param name="context">Streamingový kontext.</param>
        protected RequestDisconnectException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the key that GetObjectData writes; renaming one without the other breaks
            // deserialization.
            DisconnectionCode = (DisconnectionCode)info.GetValue("DisconnectionCode", typeof(DisconnectionCode));
        }

        /// <summary>
        /// Přidá k předanému exception informací způsob odpojení.
        /// </summary>
        /// <param name="info">Serializační informace.</param>
        /// <param name="context">Streamingový kontext.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key must match the one read in the serialization constructor; base data is added
            // after it.
            info.AddValue("DisconnectionCode", DisconnectionCode);
            base.GetObjectData(info, context);
        }
    }
}
