/*
 * Notification that an entity of a given type and id underwent an operation, with the entity
 * itself and extra data carried as strings.
 */
using Rallatro.Common;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class EntityChangedNotifyParameters
    {
        public EntityChangedNotifyParameters() { }

        public EntityType EntityType { get; set; }

        public int EntityId { get; set; }

        public EntityOperationType Operation { get; set; }

        public string Entity { get; set; }

        public string AdditionalData { get; set; }
    }
}
