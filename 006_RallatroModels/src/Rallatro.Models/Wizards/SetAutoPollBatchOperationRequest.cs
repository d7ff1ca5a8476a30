/*
 * Applies auto poll settings to at least one measure point; OverrideExisting stays true unless the
 * request sets it.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class SetAutoPollBatchOperationRequest
{
    [Required]
    [MinLength(1)]
    public int[]? MeasurePoints { get; set; }
    public string? ProgressConnectionId { get; set; }

    public bool OverrideExisting { get; set; } = true;

    public MeasurePointAutoPollBatchParameters[]? AutoPoll { get; set; }
}
