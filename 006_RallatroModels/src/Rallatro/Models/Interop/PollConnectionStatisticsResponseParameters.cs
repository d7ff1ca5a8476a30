/*
 * Statistics reply that pairs per-connection records with a collection of poll connections.
 */
using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class PollConnectionStatisticsResponseParameters
    {
        public ICollection<PollConnectionStatisticsRecord> StatisticsRecords { get; set; }
        public ICollection<PollConnection> PollConnections { get; set; }
    }
}
