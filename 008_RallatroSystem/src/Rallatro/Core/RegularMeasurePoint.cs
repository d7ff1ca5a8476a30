using Rallatro.Core.ServicingStatus;
using Rallatro.Interop;
using Rallatro.Utils;
using System;
using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет обычную точку учета, принадлежащую узлу.
    /// </summary>
    public sealed class RegularMeasurePoint : MeasurePoint
    {
        /// <summary>
        /// Получает объект учета.
        /// </summary>
        /// <remarks>Для обновленного значения объекта необходимо заново 
        /// считать точку учета с сервера.</remarks>
        public Node Node
        {
            get
            {
                return node;
            }
            private set
            {
                // Keeps NodeId in step with Node. Assigning null leaves the previous NodeId in
                // place.
                if (value != null) NodeId = value.Id;
                node = value;
            }
        }

        private Node node;

        /// <summary>
        /// Получает тип точки учета.
        /// </summary>
        /// <returns>Тип, определяющий принадлежность точки учета к обычным точкам
        /// вида <see cref="MeasurePointType.Regular"/>.</returns>
        public override MeasurePointType Type 
        {
            get { return MeasurePointType.Regular; }
        }

        /// <summary>
        /// Получает полное наименование точки учета, составленное из наименований
        /// ее родительского объекта и самой точки учета, разделенное знаком '-'.
        /// </summary>
        public override string FullTitle
        {
            get
            {
                // A point built from a model has no Node until SetNode is called, so the base
                // title is used until then.
                if (Node != null)
                {
                    return Node.Title + " - " + Title;
                }

                return base.FullTitle;
            }
        }

        /// <summary>
        /// Получает адрес объекта учета, которому принадлежит
        /// данная точка учета.
        /// </summary>
        public override string Address
        {
            get
            {
                if (Node != null)
                {
                    return Node.Address;
                }

                return base.Address;
            }
        }

        /// <summary>
        /// Получает или задает порядковый номер точки учета. При задании номера, превышающего
        /// количество точек учета системы, порядковый номер устанавливается равным
        /// количеству точек, а остальные точки соответственно смещаются.
        /// </summary>
        public byte OrderNumber
        {
            get
            {
                return Model.OrderNumber;
            }
            internal set
            {
                // Stored in the model. NodeSystem assigns it when renumbering, which keeps numbers
                // 1..Count.
                Model.OrderNumber = value;
            }
        }

        internal RegularMeasurePoint(string title, SystemType systemType, Node node, RallatroServer server)
            : base(title, systemType, server)
        {
            Node = node ?? throw new ArgumentNullException("node");
            Model.NodeId = Node.Id;
        }

        /// <summary>
        /// Node stays null here until SetNode is called.
        /// </summary>
        internal RegularMeasurePoint(Rallatro.Models.MeasurePoint model, 
            ServicingStatus.ServicingStatus servicingStatus, RallatroServer server)
            : base(model, servicingStatus, server)
        {
        }

        internal void SetNode(Node node)
        {
            if (node == null) throw new ArgumentNullException("node");

            // The node must be on the same server as this point.
            if (!node.BelongsTo(Server))
            {
                throw NewInvalidServerException();
            }

            Node = node;
        }

        protected override EditMeasurePointRequestParameters CreateSaveParams(
            EditMeasurePointRequestParameters external)
        {
            var parameters = base.CreateSaveParams(external);
            // The node id is written only for new records, so Node must be set for those.
            if (IsNewRecord)
            {
                parameters.MeasurePoint.NodeId = Node.Id;
            }
            return parameters;
        }

        private static Exception NewInvalidServerException()
        {
            return new ArgumentException(
                "Указанный объект учета принадлежит другому серверу.");
        }

        /// <summary>
        /// Читает объект учета, который является родительским для этой точки учета,
        /// с сервера с помощью асинхронного подключения.
        /// </summary>
        /// <param name="flags">Флаги, определяющие загружаемые свойства объекта
        /// учета.</param>
        /// <returns>Возвращает прочитанный объект.</returns>
        /// <exception cref="RallatroException">Ошибка связи с сервером.</exception>
        /// <exception cref="SecurityException">Операция чтения объекта учета с сервера
        /// запрещена настройками безопасности.</exception>
        public Task<Node> GetNodeAsync(NodeInfoFlags flags)
        {
            // Uses NodeId rather than Node, so the Node object does not have to be loaded.
            return Server.Nodes.GetByIdAsync(NodeId, flags);
        }
    }
}
