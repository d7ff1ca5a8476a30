/*
 * Plain container with no behaviour holding a group's measure points, nodes, allowed entities and
 * a flag for allowing all nodes.
 */
using Rallatro.Core;
using Rallatro.Communal;
using Rallatro.Models;
using Rallatro.Interop;
using MeasurePoint = Rallatro.Core.MeasurePoint;
using Node = Rallatro.Core.Node;

namespace Rallatro.Administration
{
    public class AccountGroupAdditionalInfo
    {
        public MeasurePoint[] MeasurePointList;
        public Node[] NodeList;
        public TrusteeAllowedEntities AllowedEntities { get; set; }
        public bool AllowAllNodes { get; set; }
    }
}
