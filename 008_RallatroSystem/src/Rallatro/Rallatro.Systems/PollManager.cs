/*
 * Retrieves poll tasks from the server, pairs each task with the nodes it covers, and turns server
 * notifications about poll tasks into events. The two list methods fetch raw task responses, and
 * GetListFromResponse then loads the relevant nodes and builds one PollTask for each task and node
 * pair. TaskChangedHandler and TaskStateChangedHandler share one semaphore, so notifications of
 * both kinds are handled one at a time. Adding a TaskStateChanged subscriber registers a server
 * notification, and removing the last one unregisters it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Interop;
using static Rallatro.EntityChangedEventArgs;
using System.Linq;
using Rallatro.Serialization.Extensions;
using System.Collections.Generic;
using Rallatro.Http.Api;
using Rallatro.Http;
using Models = Rallatro.Models;

namespace Rallatro.Poll {
    public class PollManager : ServerObject {

        private EntityChangedEventHandler<EntityChangedEventArgs<PollTask>> taskChangedHandler;
        /// <summary>
        /// A count of one means no two event-raising passes, from either handler, ever run
        /// concurrently.
        /// </summary>
        private readonly SemaphoreSlim _eventSemaphore = new SemaphoreSlim(1, 1);

        internal PollManager(RallatroServer server) : base(server) {
            // Links TaskChangedHandler to poll task change notifications; the returned object also
            // keeps the TaskChanged subscribers.
            taskChangedHandler = Rallatro.EntityChangedEventHandler<Rallatro.EntityChangedEventArgs<PollTask>>.CreateWithHandler(Server, EntityType.PollTask, this, TaskChangedHandler);
        }

        /// <summary>
        /// Получает список карточек опроса
        /// </summary>
        /// <param name="nodeGroupId">Идентификатор группы объектов учета для которой необходимо получить карточки опроса. Если не указано, то будут получены все карточки опроса.</param>
        /// <returns></returns>
        /// <exception cref="RallatroServerException"></exception>
        public async Task<PollTask[]> GetPollTaskList(int? nodeGroupId = default) {

            // The group filter is not part of this request; it takes effect later, through the
            // nodes loaded in GetListFromResponse.
            var polltasks = await new PollTasksClient(Client).GetListAsync(false).ConfigureAwait(false);

            return await GetListFromResponse(polltasks, nodeGroupId, null);
        }

        /// <summary>
        /// Получает список карточек опроса для объекта учета.
        /// </summary>
        /// <param name="nodeId">Идентификатор объекта учета для которого необходимо получить карточки опроса.</param>
        /// <returns></returns>
        /// <exception cref="RallatroServerException"></exception>
        public async Task<PollTask[]> GetNodePollTaskList(int nodeId) {

            // This route returns only the poll tasks linked to the given node.
            var apiRoute = ApiRouteBuilder.CreateDefault($"Poll/PollTasks/Node/{nodeId}");
            var polltasks = await Client.GetAsync<GetPollTaskResponseParameters[]>(apiRoute.ToString());

            return await GetListFromResponse(polltasks, null, nodeId);
        }

        /// <summary>
        /// Nodes not returned by the node query are dropped, which is how nodeGroupId and nodeId
        /// filter the result. For example, a task listing nodes 3 and 7, with only node 7 loaded,
        /// gives a single PollTask for node 7.
        /// </summary>
        private async Task<PollTask[]> GetListFromResponse(ICollection<GetPollTaskResponseParameters> response, Int32? nodeGroupId, Int32? nodeId) {

            Task<Core.Node[]> nodesRetriever;
            // When nodeId is set, nodeGroupId is ignored.
            if (nodeId != null) {
                nodesRetriever = Server.Nodes.GetListAsync(new int[] { nodeId.Value });
            } else {
                nodesRetriever = Server.Nodes.GetListAsync(nodeGroupId, NodeInfoFlags.None);
            }

            var response_nodeList = new List<PollTask>();
            // Keyed by node id for lookup; ToDictionary throws if the loaded list holds the same
            // id twice.
            var nodes = (await nodesRetriever).ToDictionary(x => x.Id);
            foreach (var polltask in response) {
                foreach (var node in polltask.Nodes) {
                    if (!nodes.ContainsKey(node))
                        continue;
                    response_nodeList.Add(new PollTask(polltask.PollTask, nodes[node], Server) {
                        LinkType = polltask.LinkType
                    });
                }
            }

            return response_nodeList.ToArray();
        }

        private async Task TaskChangedHandler(EntityChangedNotifyParameters notifyParam) {
            await _eventSemaphore.WaitAsync();

            try {
                // A deletion is raised with only the operation and the id, without loading the
                // task or its nodes.
                if (notifyParam.Operation == Common.EntityOperationType.Deleted) {
                    taskChangedHandler.Raise(EntityChangedEventArgs.Create<PollTask>(notifyParam.Operation, notifyParam.EntityId));
                    return;
                } else {
                    // A notification that is not a deletion and carries no entity raises nothing.
                    if (notifyParam.Entity == null)
                        return;
                    var model = notifyParam.Entity.Deserialize<Models.PollTask>();
                    // Holds node ids already raised, so one event is raised per node rather than
                    // per measure point. For example, points on nodes 5, 5 and 9 give two events.
                    var __hashTrack = new HashSet<Int32>();
                    if (model.MeasurePoints != null) {
                        foreach (var item in model.MeasurePoints) {
                            // A measure point that fails with a System or ItemNotFound error is
                            // skipped and the loop goes on; any other exception propagates once
                            // the semaphore is released.
                            try {
                                var mp = await Server.MeasurePoints.GetByIdAsync(item.MeasurePointId);
                                if (__hashTrack.Contains(mp.NodeId))
                                    continue;
                                __hashTrack.Add(mp.NodeId);
                                var node = await mp.GetNode();
                                var pollTask = new PollTask(model, node, Server);
                                var args = EntityChangedEventArgs.Create(notifyParam.Operation, notifyParam.EntityId, pollTask);
                                taskChangedHandler?.Raise(args);
                            } catch (RallatroServerException ex) when (ex.ErrorCategory == Core.ErrorCategory.System || ex.ErrorCategory == Core.ErrorCategory.ItemNotFound) {
                            }
                        }
                    }
                }
            } finally {
                // Released in finally, so an early return or an exception does not block later
                // notifications.
                _eventSemaphore.Release();
            }
        }

        public event EventHandler<EntityChangedEventArgs<PollTask>> TaskChanged {
            add { taskChangedHandler.AddEventHandler(value); }
            remove { taskChangedHandler.RemoveEventHandler(value); }
        }


        private event EventHandler<TaskStateChangedEventArgs> _taskStateChanged;

        public event EventHandler<TaskStateChangedEventArgs> TaskStateChanged {
            add {
                try {
                    // Registration is tried on every add and any exception is swallowed, so the
                    // subscriber is attached even if this call fails.
                    Server.AddNotification(Operation.UPDATE_POLLTASK_EXECUTION_STATE, EntityType.PollTask, -1, TaskStateChangedHandler);
                } catch {
                }

                _taskStateChanged += value;
            }
            remove {
                _taskStateChanged -= value;
                // The delegate becomes null once the last subscriber is removed, and only then is
                // the server notification removed.
                if (_taskStateChanged == null) {
                    try {
                        Server.RemoveNotification(TaskStateChangedHandler);
                    } catch { }
                }
            }
        }

        private async void TaskStateChangedHandler(string notifyData) {
            // With no subscribers, the payload is not deserialized.
            if (_taskStateChanged == null)
                return;

            var notifyParam = notifyData.Deserialize<PollTaskStateChangedNotifyParams>();
            var args = new TaskStateChangedEventArgs {
                NotifyData = notifyParam
            };

            // Waits on the shared semaphore, so subscribers are not invoked while a task change is
            // being raised.
            await _eventSemaphore.WaitAsync();
            try {
                _taskStateChanged?.Invoke(this, args);
            } finally {
                _eventSemaphore.Release();
            }
        }
    }
}
