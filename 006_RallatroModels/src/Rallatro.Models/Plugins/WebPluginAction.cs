/*
 * Plugin action with a host, a caption expected to be set, and an optional icon and URL.
 */
namespace Rallatro.Interop;

public class WebPluginAction
{
    public WebPluginHost Host { get; set; }

    public string Caption { get; set; } = null!;

    public string? Icon { get; set; }

    public string? Url { get; set; }
}
