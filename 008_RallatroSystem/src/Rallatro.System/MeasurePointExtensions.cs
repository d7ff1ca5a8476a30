/*
 * Adds GetNode, which asks the point's server to load the node with the point's NodeId.
 */
using System.Threading.Tasks;

namespace Rallatro.Core
{
    public static class MeasurePointExtensions
    {
        public static Task<Node> GetNode(this MeasurePoint measurePoint, NodeInfoFlags flags = NodeInfoFlags.None)
        {
            return measurePoint.Server.Nodes.GetByIdAsync(measurePoint.NodeId, flags);
        }
    }
}
