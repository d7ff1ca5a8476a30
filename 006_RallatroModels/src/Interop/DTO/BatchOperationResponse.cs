/*
 * Response that reports how many entities a batch operation changed.
 */
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class BatchOperationResponse
    {
        public int ChangedCount { get; set; }
    }
}
