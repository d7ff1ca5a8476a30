/*
 * Serializable request that names a node and the file to delete from it.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class DeleteNodeFileRequestParameters
    {
        public int NodeId;
        public string FileName;
    }
}
