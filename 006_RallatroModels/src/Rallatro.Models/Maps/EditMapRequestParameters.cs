/*
 * Carries one map edit: its id, title and visibility, the objects to save, the ids of objects to
 * delete, and raw image byte arrays.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class EditMapRequestParameters
{
    public int Id { get; set; }

    public string? Title { get; set; }

    public bool IsPublic { get; set; }

    public MapObject[]? MapObjects { get; set; }
    public int[]? DeletedObjects { get; set; }

    public byte[][]? MapImages { get; set; }
}
