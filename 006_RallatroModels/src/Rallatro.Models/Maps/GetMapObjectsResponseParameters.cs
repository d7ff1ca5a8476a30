/*
 * Returns a map's title and visibility, its objects with their appearances, and a list of uint
 * image values.
 */
namespace Rallatro.Interop;

public class GetMapObjectsResponseParameters
{
    public string? Title { get; set; }

    public bool IsPublic { get; set; }

    public uint[]? AllMapImages { get; set; }

    public MapObject[]? MapObjects { get; set; }
    public MapObjectAppearance[]? Appearance { get; set; }

}
