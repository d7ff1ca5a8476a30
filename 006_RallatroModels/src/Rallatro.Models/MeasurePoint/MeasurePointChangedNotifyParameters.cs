/*
 * Notification payload for a measure point change, where the room, node, servicing status and
 * measure point list are each nullable and may be absent.
 */
using Rallatro.Core;
using Rallatro.Models;

namespace Rallatro.Interop;

public class MeasurePointChangedNotifyParameters
{
    public Room? Room { get; set; }

    public GetNodeResponse? NodeParameters { get; set; }

    public ServicingStatus? ServicingStatus { get; set; }
    public GetMeasurePointListResponseParameters? MeasurePointListResponseParameters { get; set; }
}
