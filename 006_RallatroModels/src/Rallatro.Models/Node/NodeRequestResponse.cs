/*
 * Extends the base save response with the node's number.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class SaveNodeResponseParameters : BaseSaveResponseParameters
{
    public int Number { get; set; }
}
