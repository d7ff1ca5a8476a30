/*
 * Serializable request that carries a plugin GUID and that plugin's settings as a single string.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PluginSetSettingsRequestParameters
    {
        public Guid Identifier;
        public String Settings;
    }
}
