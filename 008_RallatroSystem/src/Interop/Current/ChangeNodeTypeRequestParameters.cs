/*
 * Serializable request that carries a node id and the node type to assign to that node.
 */
using Rallatro.Serialization;
using Rallatro.Core;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class ChangeNodeTypeRequestParameters
    {
        public int NodeId;
        public NodeType NodeType;
    }
}
