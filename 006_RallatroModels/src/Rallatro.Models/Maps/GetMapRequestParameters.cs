/*
 * Selects a map action for MapId, with a checksum and an offset and length that describe a range
 * within an image.
 */
namespace Rallatro.Interop;

public class GetMapRequestParameters
{
    public GetMapAction Action { get; set; }

    public int MapId { get; set; }

    public uint ImageChecksum { get; set; }

    public int ImageOffset { get; set; }

    public int ImageLength { get; set; }
}
