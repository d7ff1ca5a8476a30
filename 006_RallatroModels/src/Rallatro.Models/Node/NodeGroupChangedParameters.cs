/*
 * Carries the ids of the nodes affected by a group change.
 */
using Rallatro.Core;

namespace Rallatro.Interop;

public class NodeGroupChangedParameters
{
    public int[] NodesId { get; set; }
}
