using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Diag;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Core;
using Rallatro.Interop;
using Rallatro.Models;
using Incident = Rallatro.Diag.Incident;

namespace Rallatro.Core
{
    /// <summary>
    /// Класс описывает запись журнала работ для оборудования.
    /// Для получения этого объекта следует обращаться к методам GetByIdAsync, GetListAsync и NewNodeJob свойства NodeJobs текущего сервера.
    /// </summary>
    public class NodeJob : EditableRecord
    {
		/// <summary>
		/// Server-side model of the job. Every setter writes into it, and SaveCore sends it as a
		/// whole for create or update.
		/// </summary>
		private readonly Models.NodeJob _model;

		/// <summary>
		/// Максимальный размер наименования работы.
		/// </summary>
		public const int MaxTitleLength = 200;

		/// <summary>
		/// Максимальный размер ФИО создающего пользователя.
		/// </summary>
		public const int MaxCreatorNameLength = 50;

		/// <summary>
		/// Максимальный размер ФИО выполняющего пользователя.
		/// </summary>
		public const int MaxPerformerNameLength = 50;

		/// <summary>
		/// Максимальный размер описания работы.
		/// </summary>
		public const int MaxDescriptionLength = 1000;

		/// <summary>
		/// Максимальный размер номера нарада на работу.
		/// </summary>
		public const int MaxWorkOrderNumberLength = 20;

		/// <summary>
		/// Object references kept alongside the model, which stores only their ids. Setters update
		/// both so the getter and the saved id stay in step.
		/// </summary>
		private Node node;
		private MeasurePoint measurePoint;
		private AccountBase creatorAccount;
		private AccountBase performerAccount;
		private NodeJobType _type;
		private NodeJobResolution resolution;
		private Incident _incident;

		/// <summary>
		/// Оборудование, на котором проводятся работы.
		/// Это поле нельзя обнулить.
		/// </summary>
		public Node Node
		{
			get
			{
				return node;
			}
			set
			{
				// The deletion check runs before the null check, so a deleted record reports
				// deletion even when given null.
				this.EnsureNotDeleted();				
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}

				node = value;
				// Only the id goes to the model. The Node object is kept for the getter.
				_model.NodeId = value.Id;
				SetModified();
			}
		}

        /// <summary>
        /// Точка измерения, по которой регистрируются работы.
        /// Это поле можно очистить установкой значения в null.
        /// </summary>
        public MeasurePoint MeasurePoint
		{
			get
			{
				return measurePoint;
			}
			set
			{
				this.EnsureNotDeleted();
				measurePoint = value;
				// Null clears the stored id, so the saved job has no measure point.
				_model.MeasurePointId = value == null ? (int?)null : value.Id;
				SetModified();
			}
		}

		/// <summary>
		/// Учетная запись создавшего пользователя. Это поле нельзя обнулить.
		/// </summary>
		public AccountBase CreatorAccount
		{
			get
			{
				return creatorAccount;
			}
			set
			{
				// Unlike the other setters, this one neither checks deletion nor calls
				// SetModified. The display name is copied into CreatorName at assignment, so a
				// later rename of the account does not reach this record.
				creatorAccount = value;
				_model.CreatorAccountId = (int)value.Id;
				_model.CreatorName = value.DisplayName;
			}
		}

		/// <summary>
		/// Учетная запись выполнящего пользователя. Это поле можно обнулить.
		/// </summary>
		public AccountBase PerformerAccount
		{
			get
			{
				return performerAccount;
			}
			set
			{
				this.EnsureNotDeleted();
				performerAccount = value;
				// The performer name is copied only when an account is given. Clearing sets only
				// the id to null.
				if (value != null)
				{
					_model.PerformerName = performerAccount.DisplayName;
					_model.PerformerAccountId = performerAccount.Id;
				}
				else
				{
					_model.PerformerAccountId = null;
				}

				SetModified();
			}
		}

		/// <summary>
		/// Дата начала выполнения работы. Это поле нельзя обнулить.
		/// </summary>
		public DateTime StartDate
		{
			get
			{
				return _model.StartDate;
			}
			set
			{
				this.EnsureNotDeleted();

				// MinValue is treated as "not set", and MaxValue is rejected too. Only dates
				// strictly between the two reach the model.
				if (value == DateTime.MinValue)
				{
					throw new ArgumentException("Должна быть задана дата начала работы.", nameof(value));
				}
				if (value == DateTime.MaxValue)
				{
					throw new ArgumentException("Дата начала работы задан неверно.", nameof(value));
				}

				_model.StartDate = value;
				SetModified();
			}
		}

		/// <summary>
		/// Запланированная дата выполнения работы. Это поле нельзя обнулить.
		/// </summary>
		public DateTime ScheduledEndDate
		{
			get
			{
				return _model.ScheduledEndDate;
			}
			set
			{
				this.EnsureNotDeleted();

				if (value == DateTime.MinValue)
				{
					throw new ArgumentException("Должна быть задана планируемая дата окончания работы.", nameof(value));
				}
				if (value == DateTime.MaxValue)
				{
					throw new ArgumentException("Планируемая дата окончания работы задана неверно.", nameof(value));
				}

				_model.ScheduledEndDate = value;
				SetModified();
			}
		}

		/// <summary>
		/// Фактическая дата выполнения работы. Это поле можно обнулить, присвоив null.
		/// </summary>
		public DateTime? FactEndDate
		{
			get
			{
				return _model.FactEndDate;
			}
			set
			{
				this.EnsureNotDeleted();

				// Null clears the actual end date. Only the two boundary values are rejected.
				if ((value != null) && (value == DateTime.MinValue || value == DateTime.MaxValue))
				{
					throw new ArgumentException("Фактическая дата окончания работы задана неверно.", nameof(value));
				}

				_model.FactEndDate = value;
				SetModified();
			}
		}
		
		/// <summary>
		/// Название работ. Максимальная длина - 200. Это свойство нельзя обнулить.
		/// </summary>
		public string Title
		{
			get
			{
				return _model.Title;
			}
			set
			{
				this.EnsureNotDeleted();

				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				// Empty is rejected separately from null. The accepted range is 1 to
				// MaxTitleLength (200) characters.
				if (value.Length == 0)
				{
					ThrowHelper.ThrowEmptyValueException(nameof(value));
				}
				if (value.Length > MaxTitleLength)
				{
					throw new ArgumentException($"Длина наименования работы не может превышать {MaxTitleLength} символов.", nameof(value));
				}

				_model.Title = value;
				SetModified();
			}
		}

		/// <summary>
		/// Описание работ. Максимальная длина - 1000. Это свойство нельзя обнулить.
		/// </summary>
		public string Description
		{
			get
			{
				return _model.Description;
			}
			set
			{
				this.EnsureNotDeleted();

				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}

				// Unlike Title, an empty description is accepted. Only null and lengths over 1000
				// are rejected.
				if (value.Length > MaxDescriptionLength)
				{
					throw new ArgumentException($"Длина описания работы не может превышать {MaxDescriptionLength} символов.", nameof(value));
				}

				_model.Description = value;
				SetModified();
			}
		}

		/// <summary>
		/// Изменяет состояние записи журнала работ для оборудования.
		/// </summary>
		public async Task ChangeStateAsync()
		{
			// Only state, resolution id and actual end date are sent, not the whole model. After
			// the call the record counts as unmodified.
			await new NodeJobsClient(Client)
				.ChangeStateAsync(Id, State, Resolution?.Id, FactEndDate);
			SetUnmodified();
		}

		/// <summary>
		/// Номер наряда на выполнение работы.
		/// Максимальный размер — 20. Чтобы очистить это поле, присвойте ему пустую строку.
		/// </summary>
		public string WorkOrderNumber
		{
			get
			{
				return _model.WorkOrderNumber;
			}
			set
			{
				this.EnsureNotDeleted();

				// An empty string clears the number. Null is rejected, so the model never holds
				// null through this setter.
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				if (value.Length > MaxWorkOrderNumberLength)
				{
					throw new ArgumentException($"Длина номера наряда на работу не может превышать {MaxWorkOrderNumberLength} символов.", nameof(value));
				}

				_model.WorkOrderNumber = value;
				SetModified();
			}
		}

        /// <summary>
        /// ФИО создавшего пользователя.
        /// </summary>
        public string CreatorName
        {
            get
            {
				return _model.CreatorName;
            }
        }

		/// <summary>
		/// ФИО выполняющего пользователя.
		/// </summary>
		public string PerformerName
		{
			get
			{
				return _model.PerformerName;
			}
		}

		/// <summary>
		/// Статус работы для оборудования.
		/// </summary>
		public NodeJobState State
		{
			get
			{
				return _model.State;
			}
			set
			{
				this.EnsureNotDeleted();
				_model.State = value;
				SetModified();
			}
		}

		/// <summary>
		/// Тип работ для оборудования. Это поле нельзя обнулить.
		/// </summary>
		public NodeJobType Type
		{
			get
			{
				return _type;
			}
			set
			{
				this.EnsureNotDeleted();

				// Null throws before the field or the model changes, so a failed assignment leaves
				// the previous type in place.
				_type = value ?? throw new ArgumentNullException(nameof(value));
				_model.Type = value.Id;
				SetModified();
			}
		}

		/// <summary>
		/// Резолюция работы для оборудования. Может быть null.
		/// </summary>
		public NodeJobResolution Resolution
		{
			get
			{
				return resolution;
			}
			set
			{
				// Null is accepted and clears the stored resolution id.
				resolution = value;
				_model.ResolutionId = value == null ? (int?)null : value.Id;
				SetModified();
			}
		}

		/// <summary>
		/// Инцидент, связанный с данной работой для оборудования.
		/// </summary>
		public Incident Incident
		{
			get
			{
				return _incident;
			}
			set
			{
				_incident = value;
				_model.IncidentId = value == null ? (int?) null : value.Id;
				SetModified();
			}
		}

		/// <summary>
		/// Метаданные записи журнала работ.
		/// </summary>
		public EntityMetadata Metadata { get; }

		/// <summary>
		/// Wraps a record loaded from the server. The model is adopted as is, and related objects
		/// are assigned to fields without setter checks. Type goes through its setter, which
		/// rejects null and calls SetModified.
		/// </summary>
		internal NodeJob(
			Models.NodeJob model,
			EntityMetadata metadata,
			NodeJobResolution resolution,
			Node node,
			MeasurePoint measurePoint,
			AccountBase creatorAccount,
			AccountBase performerAccount,
			Incident incident,
			NodeJobType nodeJobType,
			RallatroServer server)
			: base(model.Id, server)
		{
			_model = model;
			this.node = node;
			this.measurePoint = measurePoint;
			this.creatorAccount = creatorAccount;
			this.performerAccount = performerAccount;
			this.resolution = resolution;
			_incident = incident;
			Metadata = metadata;
			Type = nodeJobType ?? throw new ArgumentNullException(nameof(nodeJobType));
		}

		/// <summary>
		/// Creates an unsaved record. Values go through the setters, so any invalid argument throws
		/// before the object is returned. The creator is always the server's current account.
		/// </summary>
		internal NodeJob(
			Node node,
			MeasurePoint measurePoint,
			DateTime startDate,
			DateTime scheduledEndDate,
			string title,
			string description,
			AccountBase performerAccount,
			NodeJobType nodeJobType,
			RallatroServer server)
			: base(server)
		{
			_model = new Models.NodeJob();

			StartDate = startDate;
			
			Node = node;
			MeasurePoint = measurePoint;
			StartDate = startDate;
			ScheduledEndDate = scheduledEndDate;
			Title = title;
			Description = description;
			PerformerAccount = performerAccount;
			CreatorAccount = server.Accounts.Current;

			Type = nodeJobType ?? throw new ArgumentNullException(nameof(nodeJobType));
			SetModified();
		}

		internal NodeJob(
			Node node,
			MeasurePoint measurePoint,
			DateTime startDate,
			DateTime scheduledEndDate,
			string title,
			string description,
			AccountBase performerAccount,
			NodeJobType type,
			DateTime factEndDate,
			RallatroServer server)
			: this(node, measurePoint, startDate, scheduledEndDate, title, description, performerAccount, type, server)
		{
			// Passing a non-null end date through FactEndDate always yields a job in Completed
			// state.
			FactEndDate = factEndDate;
			State = NodeJobState.Completed;
			SetModified();
		}

		internal NodeJob(
			Node node,
			MeasurePoint measurePoint,
			DateTime startDate,
			DateTime scheduledEndDate,
			string title,
			string description,
			AccountBase performerAccount,
			NodeJobType type,
			DateTime factEndDate,
			Incident incident,
			RallatroServer server)
			: this(node, measurePoint, startDate, scheduledEndDate, title, description, performerAccount, type, factEndDate, server)
		{
			Incident = incident;
			SetModified();
		}

		protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			// Permission is checked first, so a user without edit rights gets
			// PermissionDeniedException even for a deleted record.
			if (!Server.NodeJobs.IsEditAllowed)
			{
				throw new PermissionDeniedException("Редактирование работ запрещено для текущего пользователя.");
			}
			EnsureNotDeleted();

			if (IsNewRecord)
			{
				return Client.CreateNodeJob(_model);
			}

			// Before an update the record's Id is copied into the model. A create sends the model
			// without it.
			_model.Id = Id;
			return Client.UpdateNodeJob(_model);
		}

		/// <summary>
		/// Same permission rule as saving. The force flag is not passed to the server.
		/// </summary>
		protected override Task DeleteCore(bool force)
		{
			if (!Server.NodeJobs.IsEditAllowed)
			{
				throw new PermissionDeniedException("Редактирование работ запрещено для текущего пользователя.");
			}
			return Client.DeleteNodeJob(Id.ToId());
		}

        /// <summary>
        /// Добавляет к записи журнала работ для оборудования комментарий текущего пользователя.
        /// </summary>
        /// <param name="text">Текст комментария.</param>
        /// <returns>Новый комментарий. Непустое ненулевое значение.</returns>
        public NodeJobComment AddComment(string text)
        {
            // Blocks the calling thread until the server call completes.
            return this.AddCommentAsync(text).GetAwaiter().GetResult();
        }

		public async Task<NodeJobComment> AddCommentAsync(string text)
		{
            var response = await new CommentsClient(Client)
                .CreateNodeJobCommentAsync(
                    Id,
                    new InsNodeJobCommentRequestParameters
                    {
                        Text = text
                    }).ConfigureAwait(false);
            // The comment is built locally from the returned id and time, with the current account
            // as author. A response without a time throws at Value.
            return new NodeJobComment(response.Id, Id, response.DateTime.Value, Server.Accounts.Current, text, Server);
		}

        /// <summary>
        /// Возвращает список комментариев этой записи журнала работ для оборудования. Если комментариев нет, то список не будет содержать элементов.
        /// </summary>
        /// <returns>Список комментариев записи журнала работ для оборудования. Непустое ненулевое значение.</returns>
        public List<NodeJobComment> GetCommentsList()
        {
            return this.GetCommentsListAsync().GetAwaiter().GetResult();
        }

		public async Task<List<NodeJobComment>> GetCommentsListAsync()
		{
            var response = await this.Client.GetNodeJobComments(Id.ToId()).ConfigureAwait(false);
            return this.CommentListFromResponst(response);
		}

        /// <summary>
        /// An empty Comments array yields an empty list, not null.
        /// </summary>
        private List<NodeJobComment> CommentListFromResponst(GetNodeJobCommentsResponseParameters response)
        {
			List<NodeJobComment> results = new List<NodeJobComment>();
			for (int i = 0; i < response.Comments.Length; i++)
			{
				results.Add(new NodeJobComment(response.Comments[i], Server));
			}

			return results;
        }

		/// <summary>
		/// Представляет объект в виде строки.
		/// </summary>
		/// <returns>Строка, представляющая объект.</returns>
		public override string ToString()
		{
			return Title;
		}
    }
}
