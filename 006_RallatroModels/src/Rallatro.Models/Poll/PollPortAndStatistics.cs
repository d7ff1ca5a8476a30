/*
 * Two poll port responses: GSM port statistics with related poll sessions and nodes, and a port
 * list with an optional requested port id and a PollService named Me.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop;

public class GetPollPortGsmStatisticsResponseParameters
{
    public PollPortStatistics[]? Statistics { get; set; }

    public PollSession[]? PollSessions { get; set; }
    public Node[]? Nodes { get; set; }
}

public class GetMyPollPortInfoResponseParameters
{
    public int? RequestedPortId { get; set; }

    public PollPort[]? PollPortList { get; set; }
    public PollService? Me { get; set; }
}
