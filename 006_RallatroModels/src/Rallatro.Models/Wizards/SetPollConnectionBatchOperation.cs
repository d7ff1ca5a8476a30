/*
 * Sets link type and timeout on measure points; the id array starts empty, so validation needs at
 * least one id.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Poll;

namespace Rallatro.Interop;

public class SetPollConnectionBatchOperationParametrs
{
    [Required]
    [MinLength(1)]
    public int[]? MeasurePoints { get; set; } = System.Array.Empty<int>();

    public CommunicationLink LinkType { get; set; }

    public short TimeOut { get; set; }

    public string? ProgressConnectionId { get; set; }
}
