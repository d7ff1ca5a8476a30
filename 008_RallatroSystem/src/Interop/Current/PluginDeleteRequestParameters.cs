/*
 * Serializable request that names the plugin file to delete.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PluginDeleteRequestParameters
    {
        public string FileName;
    }
}
