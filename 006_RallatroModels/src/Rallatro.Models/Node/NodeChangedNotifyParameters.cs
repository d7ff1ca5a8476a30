/*
 * Notification payload carrying the changed node's parameters, which may be null.
 */
namespace Rallatro.Interop;

public class NodeChangedNotifyParameters
{
    public GetNodeResponse? NodeParameters { get; set; }
}
