/*
 * Returns the list of maps as id, title and visibility summaries.
 */
namespace Rallatro.Interop;

public class GetMapResponseParameters
{
    public MapInfoObject[]? MapList { get; set; }
}
