/*
 * Serializable request to read part of a node file, given by an offset and a length, with a public
 * flag.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class ReadNodeFileRequestParameters
    {
        public int NodeId;
        public string FileName;
        public int Offset;
        public int Length;
        public bool PublicFile;
    }
}
