/*
 * Serializable request that writes a chunk of data to a node file, with a close flag, a hash and a
 * public flag.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class WriteNodeFileRequestParameters
    {
        public int NodeId;
        public string FileName;
        public byte[] Data;
        public bool CloseFile;
        public byte[] Hash;
        public bool PublicFile;
    }
}
