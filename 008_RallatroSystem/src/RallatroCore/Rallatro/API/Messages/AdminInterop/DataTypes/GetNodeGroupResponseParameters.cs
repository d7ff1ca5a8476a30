/*
 * Response payload that carries an array of node group records.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetNodeGroupResponseParameters
    {
        public NodeGroupObject[] NodeGroups;
    }
}
