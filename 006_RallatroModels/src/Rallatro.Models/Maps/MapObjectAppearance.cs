/*
 * Styling record tied to a map object by MapObjectId: integer border, fill and font colors,
 * byte-sized width, alignments and font style, a float font size, and a visibility flag.
 */
namespace Rallatro.Interop;

public class MapObjectAppearance
{
    public int MapObjectId { get; set; }

    public MapObjectAppearanceType Type { get; set; }

    public int BorderColor { get; set; }

    public byte BorderWidth { get; set; }

    public int FillColor { get; set; }

    public byte TextVAlignment { get; set; }

    public byte TextHAlignment { get; set; }

    public int FontColor { get; set; }

    public float FontSize { get; set; }

    public string? FontFamily { get; set; }

    public byte FontStyle { get; set; }
    public bool Visible { get; set; }
}
