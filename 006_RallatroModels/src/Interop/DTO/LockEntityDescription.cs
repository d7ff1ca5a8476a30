/*
 * Identifies an entity to lock by type and id, along with the operation.
 */
using Rallatro.Common;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class LockEntityDescription
    {
        public Operation Operation { get; set; }
        public EntityType EntityType { get; set; }
        public int EntityId { get; set; }
    }
}
