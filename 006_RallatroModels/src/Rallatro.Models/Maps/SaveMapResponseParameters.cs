/*
 * Extends the base save response with the saved map objects and their appearances.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class SaveMapResponseParameters : BaseSaveResponseParameters
{
    public MapObject[]? MapObject { get; set; }
    public MapObjectAppearance[]? Appearance { get; set; }
}
