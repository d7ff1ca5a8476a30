using System;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет информацию о неисправности состояния измерительного канала объекта.
    /// </summary>
    public class NodeIncident : Incident
    {
        /// <summary>
        /// Only the identifier is held. The node itself is fetched on demand by GetNode.
        /// </summary>
        int nodeId;

        /// <summary>
        /// Возвращает тип объекта неисправности состояния канала.
        /// </summary>
        public override IncidentObjectType ObjectType
        {
            get { return IncidentObjectType.Node; }
        }

        /// <summary>
        /// Возвращает идентификатор объекта.
        /// </summary>
        public int NodeId
        {
            get { return nodeId; }
        }

        /// <summary>
        /// Every shared field goes to the base Incident. Only the node id is specific to this
        /// subclass.
        /// </summary>
        internal NodeIncident(
            int id,
            int nodeId,
            IncidentType type,
            DateTime startDate,
            DateTime endDate,
            DateTime diagDate,
            IncidentImportance importance,
            bool isClosed,
            string description,
            string address,
            string objectTitle,
            string shortDesc,
            RallatroServer server)
            : base(id, type, startDate, endDate, diagDate, importance, isClosed, description, address, objectTitle, shortDesc, server)
        {
            this.nodeId = nodeId;
        }

        /// <summary>
        /// Возвращает объект, к которому относится неисправность состояния измерительного канала.
        /// </summary>
        /// <param name="flags">Флаги, определяющие необходимость загрузки дополнительной информации об объекте.</param>
        /// <returns>Экземпляр класса <see cref="Rallatro.Core.Node">Node</see>, описывающий объект, для которого зарегистрирована данная неисправность состояния канала.
        /// </returns>
        public Core.Node GetNode(Core.NodeInfoFlags flags)
        {
            // Each call makes a new Server.Nodes.GetById request with the given flags, and nothing
            // is kept here. Its permission checks and network exceptions therefore reach the
            // caller of GetNode.
            return this.Server.Nodes.GetById(this.nodeId, flags);
        }
    }
}
