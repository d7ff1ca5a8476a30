/*
 * Describes a plugin: a Guid identifier, its file name and date, title, description, version,
 * author, contact fields, an enabled flag, and image bytes.
 */
using System;

namespace Rallatro.Interop;

public class PluginInfoObject
{
    public Guid Identifier { get; set; }

    public string? FileName { get; set; }

    public DateTime FileDate { get; set; }

    public string? Title { get; set; }

    public string? Description { get; set; }

    public string? Version { get; set; }

    public string? Author { get; set; }

    public string? Email { get; set; }

    public string? WebSite { get; set; }

    public bool IsEnabled { get; set; }

    public byte[]? ImageData { get; set; }
}
