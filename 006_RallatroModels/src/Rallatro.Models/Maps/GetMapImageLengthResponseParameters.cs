/*
 * Returns a single integer image length in answer to a map image request.
 */
namespace Rallatro.Interop;

public class GetMapImageLengthResponseParameters
{
    public int ImageLength { get; set; }
}
