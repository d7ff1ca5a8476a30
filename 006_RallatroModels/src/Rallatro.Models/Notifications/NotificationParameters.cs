/*
 * Targets an entity by id and type and carries a JSON data string that validation requires to be
 * non-empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class NotificationParameters
{
    public int EntityId { get; set; }

    public EntityType EntityType { get; set; }

    [Required] public string? JsonData { get; set; }
}
