/*
 * Returns one map image as a raw byte array, which may be null.
 */
namespace Rallatro.Interop;

public class GetMapImageResponseParameters
{
    public byte[]? Image { get; set; }
}
