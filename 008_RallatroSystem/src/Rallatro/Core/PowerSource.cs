using Rallatro.Models;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет узел учета электроэнергии.
    /// </summary>
    public sealed class PowerSource : Node
    {
        /// <summary>
        /// Получает тип объекта учета.
        /// </summary>
        public override NodeType Type { get { return NodeType.PowerSource; } }

        internal PowerSource(string title, string address, RallatroServer server)
            : base(title, address, server)
        {
            // Пусто
        }

        /// <summary>
        /// Builds the node from a server model instead of a title and address. Type is PowerSource
        /// either way.
        /// </summary>
        internal PowerSource(Rallatro.Models.Node model, RallatroServer server)
            : base(model, server)
        {
        }
    }
}
