/*
 * Links a node to the node that supplies it for one system type.
 */
using Rallatro.Core;
using Rallatro.Models.Annotations;
using Rallatro.Utils;

namespace Rallatro.Models
{
    public class NodePowerSource
    {
        public int NodeId { get; set; }

        public SystemType System { get; set; }

        public int SourceNodeId { get; set; }

        /// <summary>
        /// Two links are equal when NodeId, System and SourceNodeId all match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is NodePowerSource ps)
            {
                return NodeId == ps.NodeId && System == ps.System && SourceNodeId == ps.SourceNodeId;
            }
            // Any other object goes to object.Equals, which compares references.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same three fields Equals compares, so equal links hash alike.
            return HashCodeUtils.CreateCompositeHash(NodeId, SourceNodeId, ((int)System));
        }
    }
}
