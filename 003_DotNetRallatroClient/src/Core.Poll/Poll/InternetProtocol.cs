using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Интернет-протокол.
    /// </summary>
    public enum InternetProtocol : byte
    {
        /// <summary>
        /// Transmission Control Protocol.
        /// </summary>
        [Description("TCP")]
        Tcp = 0,

        /// <summary>
        /// User Datagram Protocol.
        /// </summary>
        [Description("UDP")]
        Udp = 1
    }
}
