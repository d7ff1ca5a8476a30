/*
 * Internal exception for a broken exchange protocol; UserSessionInternal maps it to
 * DisconnectionCode.ProtocolViolation when the connection drops.
 */
using System;

namespace Rallatro.Networking.Transport
{
    [Serializable]
    class ProtocolViolationException : Exception
    {
        internal ProtocolViolationException(string message) : base(message) { }
        internal ProtocolViolationException() : this("Нарушен протокола обмена.") { }
    }
}
