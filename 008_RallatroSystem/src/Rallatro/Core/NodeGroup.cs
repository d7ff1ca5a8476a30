namespace Rallatro.Core
{
    using Divisions;
    using Http;
    using Http.Api;
    using Interop;
    using Inventory;
    using Rallatro.Models;
    using Rallatro.Serialization;
    using System;
    using System.Threading.Tasks;
    using static Rallatro.ThrowHelper;

    /// <summary>
    /// Группа объектов учета.
    /// </summary>
    public class NodeGroup : EditableRecord, IDivisionMember
    {
        /// <summary>
        /// Максимальная длина наименования группы объектов учета.
        /// </summary>
        public const Int32 MaxTitleLength = 75;
        /// <summary>
        /// Максимальная длина комментария группы объектов учета.
        /// </summary>
        public const Int32 MaxCommentLength = 250;

        /// <summary>
        /// Модель группы объектов учета.
        /// </summary>
        private Models.NodeGroup model = null;

        /// <summary>
        /// Объекты учета группы.
        /// </summary>
        private Int32[] nodes = null;

        /// <summary>
        /// Наименование группы объектов учета.
        /// </summary>
        /// <exception cref="ArgumentException">Длина наименования группы объектов учета
        /// не должна превышать <see cref="MaxTitleLength"/> символов.</exception>
        public string Title
        {
            get
            {
                return this.model.Title;
            }
            set
            {
                // A deleted group cannot be edited. This check runs before any validation.
                this.EnsureNotDeleted();
                // An empty title is accepted only while the group is a new record. Once the group
                // has been saved, an empty title throws.
                if (value.Length == 0 && !IsNewRecord)
                {
                    ThrowEmptyValueException(nameof(value));
                }

                // With MaxTitleLength 75, a 75-character title is accepted and a 76-character one
                // throws.
                if (value.Length > MaxTitleLength)
                {
                    throw new ArgumentException($"Длина наименования группы объектов учета не может превышать {MaxTitleLength} символов.", nameof(value));
                }

                this.model.Title = value;
                this.SetModified(nameof(this.Title));
            }
        }

        /// <summary>
        /// Комментарий группы.
        /// </summary>
        public string Comment
        {
            get
            {
                return this.model.Comment;
            }
            set
            {
                this.EnsureNotDeleted();
                // The comment may be empty. Only the 250-character limit is enforced.
                if (value.Length > MaxCommentLength)
                {
                    throw new ArgumentException($"Длина комментария группы объектов учета не может превышать {MaxCommentLength} символов.", nameof(value));
                }

                this.model.Comment = value;
                this.SetModified(nameof(this.Comment));
            }
        }

        /// <summary>
        /// Подразделение.
        /// </summary>
        public Int32? DivisionId
        {
            get
            {
                return this.model.DivisionId;
            }
        }

        /// <summary>
        /// Объекты учета.
        /// </summary>
        public Int32[] Nodes
        {
            get
            {
                return this.nodes;
            }
            set
            {
                this.EnsureNotDeleted();
                // The array is stored as given, not copied. Changing its elements later does not
                // call SetModified.
                this.nodes = value;
                this.SetModified(nameof(this.Nodes));
            }
        }

        /// <summary>
        /// Определяет, является ли группа иерархической.
        /// </summary>
        public bool IsTree
        {
            get { return this.model.IsTree; }
        }

        /// <summary>
        /// Идентификатор родительской группы
        /// </summary>
        public Int32? ParentId
        {
            get => this.model.ParentId;
            set
            {
                // IsTree comes from the model and has no setter here, so a flat group never
                // accepts a ParentId.
                if (!this.IsTree)
                {
                    throw new InvalidOperationException("Идентификатор родителя может быть указан только для иерархической группы.");
                }

                this.model.ParentId = value;
                this.SetModified(nameof(this.ParentId));
            }
        }

        /// <summary>
        /// Возвращает наименование группы объектов учета.
        /// </summary>
        /// <returns>Наименование группы объектов учета.</returns>
        public override String ToString()
        {
            return this.Title;
        }

        #region Constructors

        /// <summary>
        /// Инициализация для новой группы объектов учета с указанными параметрами.
        /// </summary>
        /// <param name="title">Наименование группы объектов учета.</param>
        /// <param name="comment">Комментарий группы.</param>
        /// <param name="isTree">Определяет, создается ли группа для дерева иерархии.</param>
        /// <param name="server">Сервер.</param>
        internal NodeGroup(String title, String comment, bool isTree, RallatroServer server)
            : base(server)
        {
            if (title == null)
            {
                throw new ArgumentNullException(nameof(title));
            }

            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            // The model must exist before Title and Comment are assigned, because their setters
            // write into it. IsNewRecord is true at this point, so an empty title passes.
            this.model = new Models.NodeGroup
            {
                IsTree = isTree
            };
            this.Title = title;
            this.Comment = comment;
        }

        /// <summary>
        /// Инициализация для редактируемой группы объектов учета.
        /// </summary>
        /// <param name="model">Модель.</param>
        /// <param name="nodeIds">Объекты дерева иерархии, входящие в группу.</param>
        /// <param name="server">Сервер.</param>
        internal NodeGroup(Models.NodeGroup model, Int32[] nodeIds, RallatroServer server)
            : base(model.Id, server)
        {
            if (model is null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            this.model = model;
            this.nodes = nodeIds;
        }
        #endregion

        public async Task<MeasurePoint[]> GetMeasurePointsAsync(MeasurePointType type)
        {
            return await Server.MeasurePoints.GetListByNodeGroupAsync(this.Id, type);
        }

        public async Task<MeasurePoint[]> GetMeasurePointsAsync()
        {
            return await Server.MeasurePoints.GetListByNodeGroupAsync(this.Id);
        }

        /// <summary>
        /// Сохраняет параметры группы объектов учета.
        /// </summary>
        /// <param name="options">Параметры сохранения.</param>
        /// <exception cref="PermissionDeniedException">Нет прав на редактирование групп объектов учета.</exception>
        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            NodeGroupsClient nodeGroupsClient = new NodeGroupsClient(Client);
            // The permission check runs before any request is sent, so a user without rights gets
            // PermissionDeniedException and nothing reaches the server.
            if (!Server.NodeGroups.IsEditAllowed)
            {
                throw new PermissionDeniedException("Редактирование групп объектов запрещено для текущего пользователя.");
            }

            // Copies this record's Id into the model before sending, so the request body and the
            // route agree.
            this.model.Id = this.Id;
            var request = new NodeGroupEditRequestParameters { NodeGroup = this.model, Nodes = this.Nodes };

            // Existing groups are updated by Id, and new records are created.
            if (!IsNewRecord)
            {
                return nodeGroupsClient.UpdateAsync(Id, request);
            }

            return nodeGroupsClient.CreateAsync(request);
        }

        /// <summary>
        /// Удаляет группу объектов учета.
        /// </summary>
        /// <param name="force">Удалить группу принудительно, если она используется.</param>
        protected override Task DeleteCore(bool force)
        {
            if (!Server.NodeGroups.IsEditAllowed)
            {
                throw new PermissionDeniedException("Редактирование групп объектов запрещено для текущего пользователя.");
            }

            NodeGroupsClient nodeGroupsClient = new NodeGroupsClient(Client);
            return nodeGroupsClient.DeleteAsync(Id);
        }

        public NodeGroup Copy()
        {
            // The JSON round trip gives the copy its own model instance, so edits to the copy do
            // not touch this group. The nodes array is shared, not copied. The copy keeps the same
            // Id, so saving it updates the same group.
            return new NodeGroup(Json.FromJson<Models.NodeGroup>(Json.ToJson(this.model)), this.nodes, this.Server);
        }
    }
}
