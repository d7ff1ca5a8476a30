namespace Rallatro.Core
{
    using Administration;
    using Http;
    using Http.Api;
    using Interop;
    using Rallatro.Common;
    using Rallatro.Serialization.Extensions;
    using Rallatro.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using static Rallatro.SyncHelper;
    using static Rallatro.ThrowHelper;

    /// <summary>
    /// Предоставляет методы для работы с группами объектов учета.
    /// </summary>
    public class NodeGroupManager : ServerObject
    {
        /// <summary>
        /// Обработчик события, происходящего при изменении группы объектов учета.
        /// </summary>
        private EntityChangedEventHandler<NodeGroupChangedEventArgs> nodeGroupChanged;
        /// <summary>
        /// Возникает при изменении группы объектов учета.
        /// </summary>
        /// <remarks><para>При сохранении группы объектов учета событие возникает после завершения процесса сохранения.</para></remarks>
        public event EventHandler<NodeGroupChangedEventArgs> NodeGroupChanged
        {
            // Subscription is delegated to the handler created in the constructor. Until then the
            // field is null.
            add { this.nodeGroupChanged.AddEventHandler(value); }
            remove { this.nodeGroupChanged.RemoveEventHandler(value); }
        }

        /// <summary>
        /// Определяет, доступно ли редактирование групп объектов учета для текущего пользователя.
        /// </summary>
        public bool IsEditAllowed
        {
            // Editing groups requires the EditNode right. No separate group right is checked here.
            get { return this.Server.IsPermissionGranted(AccessRight.EditNode); }
        }

        /// <summary>
        /// Вызывается при возникновении события изменения группы объектов учета.
        /// </summary>
        /// <param name="notifyData">Аргументы события.</param>
        /// <returns>Аргументы события изменения группы объектов учета.</returns>
        private NodeGroupChangedEventArgs NodeGroupChangedCallback(EntityChangedNotifyParameters notifyData)
        {
            NodeGroup nodeGroup = null;

            // For a deletion no entity is deserialized, so NodeGroup in the arguments is null and
            // only EntityId identifies the group.
            if (notifyData.Operation != EntityOperationType.Deleted)
            {
                var nodeGroupModel = notifyData.Entity.Deserialize<Models.NodeGroup>();
                var additionalData = notifyData.AdditionalData.Deserialize<NodeGroupChangedParameters>();
                // The member node ids come from AdditionalData, not from the entity itself.
                nodeGroup = new NodeGroup(nodeGroupModel, additionalData.NodesId, Server);
            }

            return new NodeGroupChangedEventArgs(notifyData.Operation, notifyData.EntityId, nodeGroup);
        }

        /// <summary>
        /// Initialization from <see cref="RallatroServer"/>.
        /// </summary>
        /// <param name="server">Сервер.</param>
        internal NodeGroupManager(RallatroServer server)
            : base(server)
        {
           // Created before the constructor returns, so the NodeGroupChanged add/remove accessors
           // always find it set.
           this.nodeGroupChanged = new(server, Interop.EntityType.NodeGroup, this.NodeGroupChangedCallback, this);
        }

        #region Methods

        /// <summary>
        /// Создает новую группу объектов учета с указанными параметрами.
        /// </summary>
        /// <param name="title">Наименование группы объектов учета.</param>
        /// <param name="comment">Комментарий.</param>
        /// <returns>Новая группа объектов учета с указанными параметрами.</returns>
        public NodeGroup NewNodeGroup(String title, String comment)
        {
            // A flat group, with IsTree false, so ParentId cannot be set on it.
            return new NodeGroup(title, comment, false, Server);
        }

        /// <summary>
        /// Создает новую иерархическую группу объектов учета с указанными параметрами.
        /// </summary>
        /// <param name="title">Наименование иерархической группы объектов учета.</param>
        /// <param name="comment">Комментарий.</param>
        /// <returns>Новая иерархическая группа объектов учета с указанными параметрами.</returns>
        public NodeGroup NewTreeNodeGroup(String title, String comment)
        {
            return new NodeGroup(title, comment, true, Server);
        }

        /// <summary>
        /// Возвращает группу объектов учета по идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор группы объектов учета.</param>
        /// <returns>Группа объектов учета с указанным идентификатором.</returns>
        public NodeGroup GetById(Int32 id)
            => GetByIdAsync(id).GetAwaiter().GetResult();

        public async Task<NodeGroup> GetByIdAsync(int id)
        {
            // Ids must be positive. Zero and negative values are rejected before any request is
            // sent.
            if (id <= 0)
            {
                ThrowInvalidIdentifierException(nameof(id));
            }

            NodeGroupsClient client = new(Client);

            // A single response is passed through GetListFromResponse as a sequence. Single()
            // requires exactly one group in the result.
            return GetListFromResponse((await client.GetByIdAsync(id).ConfigureAwait(false)).Yield(), this.Server).Single();
        }

        /// <summary>
        /// Возвращает список всех групп объектов учета.
        /// </summary>
        /// <returns>Коллекция всех групп объектов учета.</returns>
        public NodeGroup[] GetList()
            => GetListAsync().GetAwaiter().GetResult();

        public async Task<NodeGroup[]> GetListAsync()
        {
            NodeGroupsClient client = new(Client);
            Models.NodeGroupWithMembers[] nodeGroups = await client.GetListAsync().ConfigureAwait(false);

            return GetListFromResponse(nodeGroups, Server);
        }

        /// <summary>
        /// Формирует список групп объектов учета на основе полученных с сервера данных.
        /// </summary>
        /// <param name="response">Список данных о группах объектов учета.</param>
        /// <param name="server">Сервер.</param>
        /// <returns>Список групп объектов учета, созданных из полученных с сервера данных.</returns>
        internal static NodeGroup[] GetListFromResponse(IEnumerable<Models.NodeGroupWithMembers> response, RallatroServer server)
        {
            // Builds one group per response entry, in the same order, using Members as the node
            // ids. An empty response yields an empty array.
            List<NodeGroup> nodeGroups = new();
            
            foreach (var item in response)
            {
                nodeGroups.Add(new NodeGroup(item.NodeGroup, item.Members, server));
            }
            
            return nodeGroups.ToArray();
        }

        /// <summary>
        /// Возвращает список всех иерархических групп объектов учета.
        /// </summary>
        /// <returns>Коллекция иерархических групп объектов учета.</returns>
        public async Task<NodeGroup[]> GetTreeListAsync()
        {
            // Returns only hierarchical groups, built the same way as the full list.
            NodeGroupsClient client = new(Client);
            var nodeGroups = await client.GetTreeGroupsAsync().ConfigureAwait(false);

            return GetListFromResponse(nodeGroups, Server);
        }

        #endregion Methods
    }
}
