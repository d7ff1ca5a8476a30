/*
 * Grants a trustee access to one node group, listing the allowed supply systems and whether
 * communal measure points are allowed.
 */
using System.Linq;
using Rallatro.Core;
using Rallatro.Utils;

namespace Rallatro.Models
{
    public class TrusteeAllowedNodeGroup
    {
        public TrusteeAllowedNodeGroup()
        {
        }

        public TrusteeAllowedNodeGroup(int nodeGroupId, SystemType? allowedSystems)
        {
            NodeGroupId = nodeGroupId;
            // With a null argument the ?. operator leaves AllowedSystems null rather than empty;
            // otherwise the result of DeconstructFlags, with None filtered out, becomes the array.
            AllowedSystems = allowedSystems?.DeconstructFlags(x => x != SystemType.None).ToArray();
        }

        public int NodeGroupId { get; set; }

        public SystemType[] AllowedSystems { get; set; }

        public bool CommunalMeasurePointsAllowed { get; set; }
    }
}
