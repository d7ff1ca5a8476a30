/*
 * Pairs a node id with the number of files counted for it.
 */
namespace Rallatro.Interop;

public class NodeFileCountRecord
{
    public int NodeId { get; set; }

    public int FileCount { get; set; }
}
