/*
 * One map element with its type, position, dX and dY, text, tag, optional image value, lock flag,
 * z-order and appearances.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace Rallatro.Interop;

public class MapObject
{
    /// <summary>
    /// Id and MapId are excluded from XML serialization, so an XML copy of an object carries no
    /// identity or map link.
    /// </summary>
    [XmlIgnore]
    public int Id { get; set; }

    [XmlIgnore]
    public int MapId { get; set; }

    public MapObjectType Type { get; set; }

    public int MeasurePointId { get; set; }

    public int X { get; set; }

    public int Y { get; set; }

    public int dX { get; set; }

    public int dY { get; set; }

    /// <summary>
    /// Validation requires Text and Tag to be non-null, but an empty string passes.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    public string? Text { get; set; }

    [Required(AllowEmptyStrings = true)]
    public string? Tag { get; set; }

    public uint? Image { get; set; }

    public string? Parameter { get; set; }

    public bool Locked { get; set; }

    public int ZOrder { get; set; }

    public MapObjectAppearance[]? Appearances { get; set; }

    public int NodeSignalingId { get; set; }
}
