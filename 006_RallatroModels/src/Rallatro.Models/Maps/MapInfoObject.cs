/*
 * Summary row for one map, exposing its Id through IUniqueObject.
 */
using Rallatro.Core;

namespace Rallatro.Interop;

public class MapInfoObject : IUniqueObject
{
    public int Id { get; set; }

    public string Title { get; set; }

    public bool IsPublic { get; set; }
}
