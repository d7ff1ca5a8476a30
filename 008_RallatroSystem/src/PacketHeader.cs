/*
 * Fixed packet header fields; their widths 4+1+4+4+4 sum to Length, 17 bytes.
 */
namespace Rallatro.Networking.Transport
{
	internal class PacketHeader
	{
		public const int Length = 17;

		public uint Signature;       // 4 байта
		public byte Version;         // 1 байт
		public int OperationId;      // 4 байта
		public int RequestId;        // 4 байта
		public int DataLength;       // 4 байта
	}
}
