/*
 * Lists one piece of equipment's poll connections for a remote console, and returns the poll
 * session id started for it.
 */
using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop;

public class RemoteConsoleDeviceData
{
    public ICollection<PollConnection> PollConnections { get; set; }

    public int EquipmentId { get; set; }

    public string EquipmentTitle { get; set; } = string.Empty;
}

public class StartRemoteConsoleResult
{
    public int PollSessionId { get; set; }
}
