using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Diag;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Core;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;
using Incident = Rallatro.Diag.Incident;

namespace Rallatro.Core
{
	/// <summary>
	/// Предоставляет методы для работы с журналом выполнения работ для оборудования.
	/// Для получения этого объекта следует обращаться к свойству NodeJobs текущего сервера.
	/// </summary>
	public class NodeJobManager : ServerObject
	{
        /// <summary>
        /// Возникает при изменении любой из работ для оборудования.
        /// </summary>
		public event EventHandler<NodeJobChangedEventArgs> NodeJobChanged
		{
			// Registration is attempted on every add, and its failures are swallowed, so
			// subscribing never throws.
			add
			{
				try
				{
					Server.AddNotification(
						Operation.ENTITY_CHANGED,
						EntityType.NodeJob,
						-1,
						NodeJobChangedCallback);
				}
				catch
				{
				}

				_nodeJobChanged += value;
			}
			remove
			{
				// The server notification is removed only when the last handler is gone. Errors
				// there are swallowed as well.
				_nodeJobChanged -= value;				
				if (_nodeJobChanged == null)
				{
					try
					{
						Server.RemoveNotification(NodeJobChangedCallback);
					}
					catch
					{
					}
				}
			}
		}

        private EventHandler<NodeJobChangedEventArgs> _nodeJobChanged;

		/// <summary>
		/// Runs on each entity-changed notification. With no subscribers it returns before parsing
		/// the payload.
		/// </summary>
		private async void NodeJobChangedCallback(string jsonData)
		{
			if (_nodeJobChanged == null)
			{
				return;
			}

			EntityChangedNotifyParameters notifyData = jsonData.Deserialize<EntityChangedNotifyParameters>();
			// Notifications with a non-positive id are ignored.
			if (notifyData.EntityId <= 0)
			{
				return;
			}

			try
			{
                // A deleted job can no longer be loaded, so handlers receive null and must rely on
                // NodeJobId. Load failures and handler exceptions are swallowed by the catch
                // below.
                var nodeJob = notifyData.Operation == Rallatro.Common.EntityOperationType.Deleted
                    ? null
                    : await this.Server.NodeJobs.GetByIdAsync(notifyData.EntityId);

                // A local copy keeps a concurrent remove between the null check and the call from
                // clearing the delegate mid-invoke.
                EventHandler<NodeJobChangedEventArgs> handler = _nodeJobChanged;
				handler?.Invoke(
					this,
					new NodeJobChangedEventArgs(notifyData.Operation, notifyData.EntityId, nodeJob));
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Внутренний конструктор.
		/// </summary>
		/// <param name="server"></param>
		protected internal NodeJobManager(RallatroServer server)
			: base(server)
		{
		}

		/// <summary>
		/// Возвращает true, если текущему пользователю разрешено создавать, редактировать и удалять записи журнала работ
		/// для оборудования.
		/// </summary>
		public bool IsEditAllowed
		{
			get
			{
				return Server.IsPermissionGranted(AccessRight.EditNodeJob);
			}
		}


		/// <summary>
		/// Создаёт новую запись резолюции для журнала работ для оборудования.
		/// </summary>
		/// <param name="title">Текст резолюции.</param>
		/// <returns>Новая запись резолюции для журнала работ для оборудования.</returns>
		public NodeJobResolution NewResolution(string title)
		{
			return new NodeJobResolution(title, Server);
		}

		/// <summary>
		/// Создаёт новую запись типа работ для журнала работ для оборудования.
		/// </summary>
		/// <param name="title">Текст типа работ.</param>
		/// <returns>Новая запись типа работ для журнала работ для оборудования.</returns>
		public NodeJobType NewNodeJobType(string title)
		{
			return new NodeJobType(title, Server);
		}
		
		/// <summary>
		/// Возвращает работу для оборудования по заданному идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор работы для оборудования.</param>
		/// <returns>Работа для оборудования.</returns>
		public async Task<NodeJob> GetByIdAsync(int id)
		{
            var response = await new NodeJobsClient(Client).GetByIdAsync(id).ConfigureAwait(false);
			return await this.GetFromResponse(response);
		}

		private async Task<NodeJob> GetFromResponse(GetNodeJobResponseParameters response)
		{
			// First throws InvalidOperationException if the response contains no job.
			return (await this.GetListFromResponse(response)).First();
		}

		/// <summary>
		/// Возвращает список всех работ для оборудования.
		/// </summary>
		/// <returns>Массив работ для оборудования.</returns>
		public Task<NodeJob[]> GetListAsync()
		{
			return this.GetListAsync(false);
		}

		/// <summary>
		/// Возвращает список работ для оборудования. Если задано getNotCompleted, возвращаются только работы,
		/// у которых свойство <see cref="NodeJob.State"/> отлично от Completed.
		/// </summary>
		/// <returns>Массив работ для оборудования.</returns>
		public async Task<NodeJob[]> GetListAsync(bool getNotCompleted)
		{
            var response = await new NodeJobsClient(Client).GetListAsync(getNotCompleted).ConfigureAwait(false);
			return await this.GetListFromResponse(response);
		}

		public async Task<NodeJob[]> GetListByIncidentIdAsync(int incidentId)
		{
			var response = await new NodeJobsClient(Client).GetIncidentRelatedListAsync(incidentId).ConfigureAwait(false);
			return await this.GetListFromResponse(response);
		}

		private async Task<NodeJob[]> GetListFromResponse(GetNodeJobResponseParameters response)
		{
			// Both requests start before either is awaited, so the two round-trips overlap.
			var nodesTask = Server.Nodes.GetListAsync(response.NodeJobList
				.Select(x => x.NodeId),
				NodeInfoFlags.Customer | NodeInfoFlags.ServiceCompany);

			var getMeasurePointsTask = Server.MeasurePoints.GetListAsync(response.NodeJobList
				.Where(x => x.MeasurePointId != null)
				.Select(x => x.MeasurePointId.Value));

			Node[] nodes = await nodesTask;
			// Duplicate ids throw here. A job whose node is missing from the result fails below
			// with KeyNotFoundException.
			Dictionary<int, Node> nodesDictionary = nodes.ToDictionary(x => x.Id);

			Dictionary<int, MeasurePoint> measurePointsDictionary = (await getMeasurePointsTask).ToDictionary(x => x.Id);

			Dictionary<int, AccountBase> accountsDictionary = new Dictionary<int, AccountBase>();
			Dictionary<int, NodeJobResolution> resolutionsDictionary = new Dictionary<int, NodeJobResolution>();
			foreach (var account in response.AccountList)
			{
				AccountBase accountBase = Server.Accounts.AccountBaseObjectToAccountBase(account);
				// Add throws on a repeated account id. Resolutions below use the indexer, so a
				// later duplicate replaces an earlier one.
				accountsDictionary.Add(accountBase.Id, accountBase);
			}

			foreach (var resolution in response.ResolutionList)
			{
				resolutionsDictionary[resolution.Id] = new NodeJobResolution(resolution, Server);
			}

			Dictionary<int, Incident> incidentsDictionary = response.IncidentList
				.Select(x => new Incident(x, Server, string.Empty, string.Empty, string.Empty, null))
				.ToDictionary(x => x.Id);

			Dictionary<int, NodeJobType> nodeJobTypeDictionary = response.NodeJobTypeList
				.Select(x => new NodeJobType(x, Server)).ToDictionary(x => x.Id);

			Dictionary<int, EntityMetadata> metadataDictionary = response.Metadata.ToDictionary(x => x.EntityId);

			var resultList = new List<NodeJob>(response.NodeJobList.Length);

			foreach (var nodeJob in response.NodeJobList)
			{
				// Node, accounts, incident and type must be present in the response, or the
				// indexer throws. Measure point, resolution and metadata are optional and stay
				// null when absent.
				Node node = nodesDictionary[nodeJob.NodeId];
				MeasurePoint measurePoint = null;
				if (nodeJob.MeasurePointId != null)
				{
					measurePointsDictionary.TryGetValue((int)nodeJob.MeasurePointId, out measurePoint);
				}

				AccountBase creatorAccount = null;
				AccountBase performerAccount = null;

				if (nodeJob.CreatorAccountId != null)
				{
					creatorAccount = accountsDictionary[(int)nodeJob.CreatorAccountId];
				}
				if (nodeJob.PerformerAccountId != null)
				{
					performerAccount = accountsDictionary[(int)nodeJob.PerformerAccountId];
				}

				NodeJobResolution resolutionObject = null;
				if (nodeJob.ResolutionId != null)
				{
					resolutionsDictionary.TryGetValue((int)nodeJob.ResolutionId, out resolutionObject);
				}

				Incident incidentObject = null;
				if (nodeJob.IncidentId != null)
				{
					incidentObject = incidentsDictionary[(int)nodeJob.IncidentId];
				}

				// A zero type fails the whole list load, not just this job.
				if (nodeJob.Type == 0)
				{
					throw new ArgumentException(nameof(nodeJob.Type));
				}

				NodeJobType nodeJobTypeObject = nodeJobTypeDictionary[nodeJob.Type];
				EntityMetadata metadata;
				if (!metadataDictionary.TryGetValue(nodeJob.Id, out metadata))
				{
					metadata = null;
				}
				
				resultList.Add(NodeJobObjectToNodeJob(nodeJob, resolutionObject, node, measurePoint, creatorAccount, performerAccount, incidentObject, nodeJobTypeObject, metadata));
			}

			return resultList.ToArray();
		}
				
		/// <summary>
		/// Создаёт новую работу для оборудования.
		/// </summary>
		/// <param name="node">Оборудование</param>
		/// <param name="measurePoint">ИК, привязанная к работе. Может быть пустой.</param>
		/// <param name="startDate">Время начала работы</param>
		/// <param name="scheduledEndDate">Плановое время выполнения работ</param>
		/// <param name="title">Наименование работ</param>
		/// <param name="description">Описание работ</param>
		/// <param name="performerAccount">Учетная запись, выполняющая работу</param>
		/// <param name="type">Тип работы</param>
		public NodeJob NewNodeJob(
			Node node,
			MeasurePoint measurePoint,
			DateTime startDate,
			DateTime scheduledEndDate,
			string title,
			string description,
			AccountBase performerAccount,
			NodeJobType type)
		{
			return new NodeJob(node, measurePoint, startDate, scheduledEndDate, title, description, performerAccount, type, Server);
		}

		public NodeJob NewNodeJob(
			Node node,
			MeasurePoint measurePoint,
			DateTime startDate,
			DateTime scheduledEndDate,
			string title,
			string description,
			AccountBase performerAccount,
			NodeJobType type,
			DateTime factEndDate)
		{
			return new NodeJob(node, measurePoint, startDate, scheduledEndDate, title, description, performerAccount, type, factEndDate, Server);
		}

		public NodeJob NewNodeJob(
			Node node,
			MeasurePoint measurePoint,
			DateTime startDate,
			DateTime scheduledEndDate,
			string title,
			string description,
			AccountBase performerAccount,
			NodeJobType type,
			DateTime factEndDate,
			Incident incident)
		{
			return new NodeJob(node, measurePoint, startDate, scheduledEndDate, title, description, performerAccount, type, factEndDate, incident, Server);
		}

		/// <summary>
		/// Получает список всех типов работ.
		/// </summary>
		public async Task<NodeJobType[]> GetNodeJobTypeListAsync()
		{
            var response = await new NodeJobTypesClient(Client).GetListAsync().ConfigureAwait(false);
			// Types are ordered by Title with the default string comparer.
			NodeJobType[] nodeJobTypes = response
				.Select(x => new NodeJobType(x, Server))
				.OrderBy(x => x.Title)
				.ToArray();

			return nodeJobTypes;
		}

		/// <summary>
		/// Получает тип работы по его идентификатору.
		/// </summary>
		public async Task<NodeJobType> GetNodeJobTypeByIdAsync(int nodeJobTypeId)
		{
            return new NodeJobType(await Client.GetNodeJobType(nodeJobTypeId).ConfigureAwait(false), Server);
		}

		/// <summary>
		/// Получает список всех резолюций, когда-либо созданных на сервере.
		/// </summary>
		public async Task<NodeJobResolution[]> GetResolutionListAsync()
		{
			var response = await Client.GetNodeJobResolutions().ConfigureAwait(false);
            return response.Select(resolutionRecord => new NodeJobResolution(resolutionRecord, Server)).ToArray();
		}

		public NodeJobResolution[] GetResolutionList()
		{
			// Blocks the calling thread until the list arrives.
			return this.GetResolutionListAsync().GetAwaiter().GetResult();
		}

		private NodeJob NodeJobObjectToNodeJob(
			Models.NodeJob nodeJobModel,
			NodeJobResolution resolution,
			Node node,
			MeasurePoint measurePoint,
			AccountBase creatorAccount,
			AccountBase performerAccount,
			Incident incident,
			NodeJobType nodeJobType,
			EntityMetadata metadata)
		{
			if (nodeJobModel == null)
			{
				throw new ArgumentNullException(nameof(nodeJobModel));
			}

			return new NodeJob(nodeJobModel, metadata, resolution, node, measurePoint, creatorAccount, performerAccount, incident, nodeJobType, Server);
		}
	}
}
