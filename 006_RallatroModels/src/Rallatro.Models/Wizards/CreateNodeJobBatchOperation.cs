/*
 * Node job to create in a batch: dates, title, performer, type and description.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop;

public class CreateNodeJobBatchOperation
{
    /// <summary>
    /// Required checks only for null, so on these value types a default date or a zero id still
    /// passes it.
    /// </summary>
    [Required] public DateTime StartDate { get; set; }

    [Required] public DateTime ScheduledEndDate { get; set; }

    [Required(AllowEmptyStrings = false)] public string Title { get; set; }

    [Required]
    [EntityId]
    public int PerformerAccountId { get; set; }

    [Required]
    [EntityId]
    public int TypeId { get; set; }

    public string Description { get; set; } = string.Empty;
}
