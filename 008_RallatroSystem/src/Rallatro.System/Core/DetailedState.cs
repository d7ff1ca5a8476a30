using Rallatro.Core.ServicingStatus;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет детальное состояние.
	/// </summary>
	public class DetailedState : ServerObject
	{
		/// <summary>
		/// Внутренний объект данных.
		/// </summary>
		private StateResponseParameters _state;

		/// <summary>
		/// Получает идентификатор состояния.
		/// </summary>
		public int Id
		{
			get { return _state.Id; }
		}

		/// <summary>
		/// Получает количество неподтвержденных предупредительных нештатных ситуаций.
		/// </summary>
		public int WarningIncidentCount
		{
			get { return _state.WarningIncidentCount; }
		}

		/// <summary>
		/// Получает количество неподтвержденных тревожных нештатных ситуаций.
		/// </summary>
		public int CriticalIncidentCount
		{
			get { return _state.CriticalIncidentCount; }
		}

		/// <summary>
		/// Получает количество часов, имеющих статус данных, превышающих предельное значение срока ожидания получения данных,
		/// не включая часы недоступности точки учета, если точка учета имеет уровень качества данных.
		/// </summary>
		public int LastDataOverdue
		{
			get { return _state.LastDataOverdue; }
		}

		/// <summary>
		/// Получает количество часов, имеющих статус данных, превышающих предельное значение срока ожидания получения данных,
		/// не включая часы недоступности точки учета, с начала расчетных суток, если точка учета имеет уровень качества данных.
		/// </summary>
		public int? AdmissionDateOverdue
		{
			get { return _state.AdmissionDateOverdue; }
		}

		/// <summary>
		/// Получает количество дней, оставшихся до наступления крайнего срока сдачи ведомости сбора данных, если пункт учета имеет уровень качества данных.
		/// </summary>
		public int? DaysToAdmissionDeadline
		{
			get { return _state.DaysToAdmissionDeadline; }
		}

		/// <summary>
		/// Получает количество зависших заданий.
		/// </summary>
		public int OverdueJobCount
		{
			get { return _state.OverdueJobCount; }
		}

		/// <summary>
		/// Getters read straight from _state on every call and cache nothing.
		/// </summary>
		internal DetailedState(StateResponseParameters state, RallatroServer server)
			: base(server)
		{
			this._state = state;
		}
	}

	/// <summary>
	/// Содержит методы-расширения для получения объекта <see cref="DetailedState"/>.
	/// </summary>
	public static class DetailedStateExtensions
	{
		/// <summary>
		/// Асинхронно получает детальное состояние БД для канала или группы каналов учета (комнаты).
		/// </summary>
		/// <param name="server">Сервер.</param>
		/// <param name="nodeId">Идентификатор канала или группы каналов учета (комнаты).</param>
		/// <returns>Детальное состояние БД для канала или группы каналов учета (комнаты).</returns>
		public static async Task<NodeDetailedState> GetNodeDetailedState(this RallatroServer server, EntityIdentifier nodeId)
		{
			var detailedStateClient = new DetailedStateClient(server.RestClient);
			// The endpoint answers with an array. First throws InvalidOperationException when it
			// is empty, so at least one element is required.
			var nodeStateArray = await detailedStateClient.GetNodeStateAsync(nodeId.Value);
			var nodeState = nodeStateArray.First();
			// The whole status list is loaded because NodeDetailedState looks up several status
			// ids in it: the admission point's and one per servicing status entry.
			var servicingStatuses = await server.ServicingStatus.GetListAsync();
			return new NodeDetailedState(nodeState, servicingStatuses, server);
		}

		/// <summary>
		/// Асинхронно получает детальное состояние БД для точки учета.
		/// </summary>
		/// <param name="measurePoint">Точка учета.</param>
		/// <returns>Детальное состояние БД для точки учета.</returns>
		public static async Task<MeasurePointDetailedState> GetDetailedState(this MeasurePoint measurePoint)
		{
			var routeBuilder = ApiRouteBuilder.CreateDefault(
									$@"Core/DetailedState/MeasurePoints/{measurePoint.Id}");
			var measurePointStates = await measurePoint.Client.GetAsync<MeasurePointStateResponseParameters[]>(
								routeBuilder.ToString());
			// The same rule applies here: an empty response array makes First throw.
			var measurePointState = measurePointStates.First();
			// This stays null when the point has no servicing status id, and in that case no
			// second request is made.
			ServicingStatus.ServicingStatus servicingStatus = null;
			if (measurePointState.ServicingStatusId != null)
			{
				servicingStatus = await measurePoint.Server.ServicingStatus.GetByIdAsync(measurePointState.ServicingStatusId.Value);
			}

			return new MeasurePointDetailedState(measurePointState, servicingStatus, measurePoint.Server);
		}

		/// <summary>
		/// Асинхронно получает детальное состояние БД для канала учета (группа каналов учета).
		/// </summary>
		/// <param name="node">Канал учета (группа каналов учета)</param>
		/// <returns>Детальное состояние БД для канала учета (группа каналов учета).</returns>
		public static Task<NodeDetailedState> GetDetailedState(this Node node)
		{
			// A node uses the server-level call with its own id.
			return GetNodeDetailedState(node.Server, node.Id);
		}

		/// <summary>
		/// Асинхронно получает детальное состояние БД для канала учета (группа каналов учета).
		/// </summary>
		/// <param name="room">Комната.</param>
		/// <returns>Детальное состояние БД для канала учета (группа каналов учета).</returns>
		public static async Task<NodeDetailedState> GetDetailedState(this Communal.Room room)
		{
			RallatroServer server = room.Server;
			var detailedStateClient = new DetailedStateClient(server.RestClient);
			// The room endpoint returns a single state rather than an array, so no First is needed
			// here.
			var nodeState = await detailedStateClient.GetRoomStateAsync(room.Id);
			var servicingStatuses = await server.ServicingStatus.GetListAsync();
			return new NodeDetailedState(nodeState, servicingStatuses, server);
		}

		/// <summary>
		/// Асинхронно получает детальное состояния БД для всех точек учета.
		/// </summary>
		/// <param name="measurePointManager">Объект управления точками учета.</param>
		/// <returns>Коллекция детальных состояний БД для точек учета.</returns>
		public static async Task<IEnumerable<MeasurePointDetailedState>> GetDetailedStates(this MeasurePointManager measurePointManager)
		{
			var routeBuilder = ApiRouteBuilder.CreateDefault("Core/DetailedState/MeasurePoints");
			var measurePointStates = await measurePointManager.Client.GetAsync<MeasurePointStateResponseParameters[]>(
																		routeBuilder.ToString());
			var result = new List<MeasurePointDetailedState>();
			// An empty response gives an empty result. Statuses are fetched one by one in response
			// order, with one request for each point that has an id.
			foreach (var measurePointState in measurePointStates)
			{
				ServicingStatus.ServicingStatus servicingStatus = null;
				if (measurePointState.ServicingStatusId != null)
				{
					servicingStatus = await measurePointManager.Server.ServicingStatus.GetByIdAsync(measurePointState.ServicingStatusId.Value);
				}

				result.Add(new MeasurePointDetailedState(measurePointState, servicingStatus, measurePointManager.Server));
			}

			return result;
		}

		/// <summary>
		/// Асинхронно получает детальные состояния БД для всех каналов учета (группы каналов учета).
		/// </summary>
		/// <param name="nodeManager">Объект управления каналами учета (группы каналов учета)</param>
		/// <returns>Коллекция детальных состояний БД для каналов учета (группы каналов учета).</returns>
		public static async Task<IEnumerable<NodeDetailedState>> GetDetailedStates(this NodeManager nodeManager)
		{
			var routeBuilder = ApiRouteBuilder.CreateDefault("Core/DetailedState/Nodes");
			var nodeStates = await nodeManager.Client.GetAsync<NodeStateResponseParameters[]>(
																		routeBuilder.ToString());
			var result = new List<NodeDetailedState>();
			foreach (var nodeState in nodeStates)
			{
				// Every node gets the full status list, since its constructor looks up several ids
				// in it. The list is requested on each pass, awaited in order.
				result.Add(new NodeDetailedState(nodeState, await nodeManager.Server.ServicingStatus.GetListAsync(), nodeManager.Server));
			}

			return result;
		}

		/// <summary>
		/// Асинхронно получает детальное состояния БД для всех точек учета дома.
		/// </summary>
		/// <param name="house">Дом.</param>
		/// <returns>Коллекция детальных состояний БД для точек учета.</returns>
		public static async Task<IEnumerable<MeasurePointDetailedState>> GetMeasurePointDetailedStates(this Communal.House house)
		{
			var routeBuilder = ApiRouteBuilder.CreateDefault(
								$@"Core/DetailedState/Houses/{house.Id}");

			var measurePointStates = await house.Client.GetAsync<MeasurePointStateResponseParameters[]>( 
																		routeBuilder.ToString());
			var result = new List<MeasurePointDetailedState>();
			// The result follows the order of the response. Each point with a servicing status id
			// costs one extra request.
			foreach (var measurePointState in measurePointStates)
			{
				ServicingStatus.ServicingStatus servicingStatus = null;
				if (measurePointState.ServicingStatusId != null)
				{
					servicingStatus = await house.Server.ServicingStatus.GetByIdAsync(measurePointState.ServicingStatusId.Value);
				}

				result.Add(new MeasurePointDetailedState(measurePointState, servicingStatus, house.Server));
			}

			return result;
		}
	}
}
