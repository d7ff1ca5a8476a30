using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Nullable, so the group id may be left unset.
    /// </summary>
    [RallatroSerializable]
    public class NodeGroupGetRequestParameters
    {
        /// <summary>
        /// Идентификатор группыы Объектов учета.
        /// </summary>
        public Int32? NodeGroupId;
    }
}
