/*
 * Serializable response that carries the list of plugin info records.
 */
using Rallatro.Serialization;
using Rallatro.Utils;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PluginListResponseParameters
    {
        public PluginInfoObject[] PluginList;
    }
}
