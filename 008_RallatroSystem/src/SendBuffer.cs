/*
 * Holds outgoing bytes, an Offset into them and a wait handle.
 */
using System.Threading;

namespace Rallatro.Networking.Transport
{
    internal class SendBuffer
    {
        public SendBuffer(byte[] data)
        {
            Data = data;
        }

        public byte[] Data;
		public int Offset;
        public ManualResetEvent WaitHandle;

        /// <summary>
        /// Counts the bytes past Offset: a 100-byte Data with Offset 40 gives 60.
        /// </summary>
        public int DataRemaining
        {
            get { return Data.Length - Offset; }
        }
    }
}
