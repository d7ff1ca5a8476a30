/*
 * Diagnostic parameters for a season to apply in a batch, with a flag for updating parameters.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Models;

namespace Rallatro.Interop;

public class SetMeasurePointDiagBatchOperation
{
    [Required] public MeasurePointSeasonDiagParameters Parameters { get; set; }

    [Required] public Season Season { get; set; }
    
    public bool UpdateParameters { get; set; }
}
