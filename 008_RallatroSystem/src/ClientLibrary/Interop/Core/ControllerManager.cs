/*
 * Fetches the list of communication controllers from the server and turns the server's records
 * into Controller objects. GetList blocks on GetListAsync, which sends the request and hands the
 * pending operation to GetListAsyncCallback through the request's user state. The callback parses
 * the answer and passes its arrays to CreateControllerArrayFromInteropObjects. That method joins
 * each controller record by id to its node, poll port, last GPRS session and statistics. Every
 * failure after the request is sent is reported through the operation rather than thrown.
 */
using System;

using Rallatro.Networking;
using Rallatro.Poll;
using Rallatro.Serialization;
using Rallatro.Interop;
using Rallatro.Common;

namespace Rallatro.Core
{
    /// <summary>
    /// Предоставляет методы, используемые для работы с объектами типа
    /// <see cref="T:Rallatro.Core.Controller"/>.
    /// </summary>
    public sealed class ControllerManager : ServerObject
    {
		internal ControllerManager(RallatroServer server)
			: base(server)
		{
		}
		
		/// <summary>
		/// Формирует массив коммуникационных контроллеров, включая те, которые не имеют привязки
		/// к какому-либо <see cref="Node">узлу</see> в дереве объектов.
		/// </summary>
		/// <returns>
		/// Массив из объектов <see cref="Controller"/>.
		/// </returns>
		public Controller[] GetList()
		{
			// The blocking form starts the same request with no callback or user state and returns
			// whatever EndOperation yields for it.
			AsyncOperation<Controller[]> operation = GetListAsync(null, null);
			return operation.EndOperation();
		}

		/// <summary>
		/// Начинает асинхронное получение списка коммуникационных контроллеров.
		/// </summary>
		/// <returns>
		/// Массив из объектов <see cref="Controller"/>.
		/// </returns>
		public AsyncOperation<Controller[]> GetListAsync(AsyncOperationCallback callback, object userState)
		{
			// The operation is later passed as the request's user state, so the callback can find
			// it again and complete it.
			AsyncOperation<Controller[]> operation = new AsyncOperation<Controller[]>(callback, userState, this.Server.SynchronizeInvoke);

			try
			{
				// The list request sends an empty property bag, so no parameters go with it.
				Server.ExecuteRequestAsyncInternal(RequestCode.GetControllerList,
				                                   new PropertyBag(),
				                                   this.GetListAsyncCallback,
				                                   operation);
			}
			catch
			{
				// If the request cannot even be started, the operation is cleaned up before the
				// exception is rethrown, so the caller never receives an operation that will not
				// complete.
				operation.Cleanup();
				throw;
			}
			
			return operation;
		}

		void GetListAsyncCallback(AsyncOperation asyncOperation)
		{
			// This is the operation built in GetListAsync, carried back as the user state of the
			// request.
			AsyncOperation<Controller[]> operation = (AsyncOperation<Controller[]>)asyncOperation.UserState;
			Controller[] result;
			try
			{
        		PropertyBag answer = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();

        		// parse parameters
        		GetControllerListResponseParameters parameters = (GetControllerListResponseParameters)SerializationHelper.FromPropertyBag(answer);

			    // create new controllers array from interop objects
				result = this.CreateControllerArrayFromInteropObjects(parameters.Controllers, parameters.Nodes, parameters.LastGprsSessions,
				                                                      parameters.Statistics, parameters.PollPortList);				
			}
			catch (Exception ex)
			{
				// A failure anywhere above ends the operation with that exception instead of
				// escaping on the callback's thread. This covers a failed request, a wrong
				// response type, a duplicate id or an unknown node, poll port or model.
				operation.SetCompleted(ex, null);
				return;
			}

			operation.SetCompleted(null, result);
		}
		
		#region Internal

		/// <summary>
		/// Создает новый объект класса Controller из набора параметров, предоставленных в объекте класса Rallatro.Interop.ControllerObject.
		/// </summary>
		[Obsolete]
		public Controller[] __CreateControllerArrayFromInteropObjects(ControllerObject[] objArray, NodeObject node, Rallatro.Interop.PollPortObject[] pollPortsTable)
		{
			if (objArray == null)
				throw new ArgumentNullException("objArray");
			if (node == null)
				throw new ArgumentNullException("node");
			if (pollPortsTable == null)
				throw new ArgumentNullException("pollPortsTable");

			// The single node is wrapped in an array, and null is passed for sessions and
			// statistics, so these controllers get neither. Any controller whose NodeId differs
			// from this node's id makes the lookup below throw KeyNotFoundException.
			return this.CreateControllerArrayFromInteropObjects(objArray, new NodeObject[] { node }, null, null, pollPortsTable);
		}
		
		private Controller[] CreateControllerArrayFromInteropObjects(ControllerObject[] objArray,
		                                                             Rallatro.Interop.NodeObject[] nodeList,
		                                                             Rallatro.Interop.GprsControllerSessionObject[] lastSessionList,
		                                                             Rallatro.Interop.GprsControllerStatisticsObject[] statisticsList,
		                                                             Rallatro.Interop.PollPortObject[] pollPortsTable)
		{
			// Create Nodes array
			Node[] nodes = Server.Nodes.NodeObjectArrayToNodeArray(nodeList);

			// Create PollPorts array
			var pollPorts = Server.PollPorts.CreatePollPortArrayInternal(pollPortsTable);

			
			// ToDictionary throws ArgumentException if two nodes or two poll ports share an id.
			var nodesById = System.Linq.Enumerable.ToDictionary(nodes, n => n.Id);
			var pollPortsById = System.Linq.Enumerable.ToDictionary(pollPorts, p => p.Id);

			// Create association between ControllerId and GprsControllerSession
			System.Collections.Generic.Dictionary<int, GprsControllerSession> lastSessions = null;
			// Sessions are optional. When the list is null, every controller's last session stays
			// null.
			if (lastSessionList != null)
			{
				GprsControllerSession[] lastSessionsArray = Controller.CreateGprsControllerSessionArrayFromInteropObject(lastSessionList);
				// Sessions are keyed by ControllerId, so a list holding two sessions for the same
				// controller throws here.
				lastSessions = System.Linq.Enumerable.ToDictionary(lastSessionsArray, s => s.ControllerId);
			}
			
			// Create association between ControllerId and GprsControllerStatistics
			System.Collections.Generic.Dictionary<int, Rallatro.Interop.GprsControllerStatisticsObject> statistics = null;
			if (statisticsList != null)
			{
				statistics = System.Linq.Enumerable.ToDictionary(statisticsList, s => s.ControllerId);
			}
			
			Controller[] result = new Controller[objArray.Length];
			for (int i = 0; i < objArray.Length; i++)
			{
				// Node
				Node node = nodesById[objArray[i].NodeId];
				
				// PollPort
				Rallatro.Poll.PollPort pollPort = null;
				// When PollPortId has no value, the poll port stays null. A value that matches no
				// port throws KeyNotFoundException.
				if (objArray[i].PollPortId.HasValue)
					pollPort = pollPortsById[objArray[i].PollPortId.Value];
				
				// LastGprsSession
				GprsControllerSession lastSession = null;
				// A controller missing from the session or statistics lists simply gets null
				// rather than an error.
				if (lastSessions != null)
					if (lastSessions.ContainsKey(objArray[i].Id))
						lastSession = lastSessions[objArray[i].Id];
				
				// GprsStatistics
				Rallatro.Interop.GprsControllerStatisticsObject stats = null;
				if (statistics != null)
					if (statistics.ContainsKey(objArray[i].Id))
						stats = statistics[objArray[i].Id];
				
				// result
				result[i] = this.CreateControllerFromInteropObject(objArray[i], node, lastSession, pollPort, stats);
			}
			
			return result;
		}
		
        private Controller CreateControllerFromInteropObject(Rallatro.Interop.ControllerObject obj,
                                                             Node node,
                                                             GprsControllerSession lastSession,
                                                             Rallatro.Poll.PollPort pollPort,
                                                             Rallatro.Interop.GprsControllerStatisticsObject statistics)
        {
        	// An unrecognised model throws ArgumentOutOfRangeException. When this runs from the
        	// list callback, the exception ends up in the operation.
        	ControllerType type = Server.ControllerTypes.GetByModel(obj.Model);
        	if (type == null)
        		throw new ArgumentOutOfRangeException("obj", obj.Model, "Модель коммуникационного контроллера не существует.");
        	
        	// This constructor assigns the fields directly. It bypasses the property setters'
        	// length, null and GPRS poll-port checks, and it does not set IsModified.
        	Controller result = new Controller(obj.Id, node, type, obj.SerialNumber,
        	                                   pollPort, obj.GprsIdentifier, obj.Password, obj.Comment,
        	                                   obj.Imei, obj.IsOnline, this.Server);
        	// Statistics and the last session are attached only for types whose link mask includes
        	// GPRS. For other types both stay null even if the server sent them.
        	if (type.CommLinkMask.HasFlag(CommunicationLink.Gprs))
        	{
        		if (statistics != null)
        			result.Statistics = CreateGprsControllerStatisticsFromInteropObject(statistics);
        		result.LastGprsSession = lastSession;
        	}
        	
            return result;
        }
        
        internal static GprsControllerStatistics CreateGprsControllerStatisticsFromInteropObject(Rallatro.Interop.GprsControllerStatisticsObject obj)
        {
        	return new GprsControllerStatistics(obj.TodaySessionCount, obj.TodayGprsTraffic,
        	                                    obj.ThisMonthSessionCount, obj.ThisMonthGprsTraffic);
        }

		#endregion
	}
}
