/*
 * Serializable request that identifies, by its GUID, the plugin whose settings are read.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PluginGetSettingsRequestParameters
    {
        public Guid Identifier;
    }
}
