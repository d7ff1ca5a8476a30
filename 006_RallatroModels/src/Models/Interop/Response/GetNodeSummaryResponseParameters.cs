/*
 * Holds an optional consumption comparison summary for a node.
 */
using Rallatro.Models;

namespace Rallatro.Interop {
    public class GetNodeSummaryResponseParameters {
        public ConsumptionCompareSummaryInfo? ConsumptionCompareSummary { get; set; }
    }
}
