/*
 * Serializable response that pairs summary call statistics with the poll port objects they refer
 * to.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetPollPortsGsmSummaryStatisticsResponseParameters
    {
        public PollPortSummaryStatisticsObject[] Summary;
        public PollPortObject[] PollPorts;
    }
}
