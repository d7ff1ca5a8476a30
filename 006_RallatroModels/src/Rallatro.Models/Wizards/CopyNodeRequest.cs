/*
 * Title, number, address and optional location for a node copy; Title is required, and Address
 * defaults to an empty string.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop;

public class CopyNodeRequest
{
    [Required] public string Title { get; set; } = null!;

    public int Number { get; set; }

    public string Address { get; set; } = string.Empty;

    public GeoLocation? GeoLocation { get; set; }
}
