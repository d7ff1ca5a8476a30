/*
 * Serializable response that bundles poll port statistics records with lists of poll sessions and
 * nodes.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetPollPortGsmStatisticsResponseParameters
    {
        public PollPortStatisticsObject[] Statistics;
        public PollSessionObject[] PollSessions;
        public NodeObject[] Nodes;
    }
}
