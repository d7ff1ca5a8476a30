/*
 * Holds a plugin add request that needs both a file name and image bytes, and a settings string.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class PluginAddRequestParameters
{
    [Required]
    public string? FileName { get; set; }

    [Required]
    public byte[]? Image { get; set; }
}

public class PluginSettingsParameters
{
    public string? Settings { get; set; }
}
