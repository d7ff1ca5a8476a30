/*
 * Serializable request that carries a plugin file name and its raw bytes, together with the
 * response that returns the resulting plugin info.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PluginAddRequestParameters
    {
        public string FileName;
        public byte[] Image;
    }

    [RallatroSerializable]
    public class PluginAddResponseParameters
    {
        public PluginInfoObject PluginInfo;
    }
}
