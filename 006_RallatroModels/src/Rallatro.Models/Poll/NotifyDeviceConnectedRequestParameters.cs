/*
 * Reports whether equipment in a given poll session is connected.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class NotifyDeviceConnectedRequestParameters
{
    public int PollSessionId { get; set; }

    public int EquipmentId { get; set; }

    public bool IsConnected { get; set; }
}
