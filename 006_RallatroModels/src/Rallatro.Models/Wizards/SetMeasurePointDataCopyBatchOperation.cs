/*
 * Turns data copying on or off, with an optional measure point id.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop;

public class SetMeasurePointDataCopyBatchOperation
{
    [EntityId]
    public int? MeasurePointId { get; set; }

    public bool Enable { get; set; }
}
