/*
 * Immutable bundle of one node with the equipment, poll connections and measure points selected to
 * be copied along with it.
 */
using Rallatro.Models;
using System.Collections.Generic;

namespace ServerCopy
{
    public class CopiedParameters
    {
        public Node Node { get; }
        public IEnumerable<Equipment> EquipmentList { get; }
        public IEnumerable<MeasurePoint> MeasurePointList { get; }
        public IEnumerable<PollConnection> PollConnections { get; }
        /// <summary>
        /// Sequences are stored as given, so a deferred query is re-run each time it is enumerated.
        /// </summary>
        public CopiedParameters(Node node, IEnumerable<Equipment> equipment,
            IEnumerable<PollConnection> pollConnections,
            IEnumerable<MeasurePoint> measurePoints)
        {
            Node = node;
            EquipmentList = equipment;
            PollConnections = pollConnections;
            MeasurePointList = measurePoints;
        }
    }
}
