/*
 * Wraps the server's poll-session API: list queries fetch raw session models, batch-resolve their
 * nodes and communication equipment, and turn each model into a PollSession object. Change
 * notifications take a separate path in which the node, poll port and equipment of one session are
 * each looked up by ID. Subscriptions to the public event are forwarded to a shared
 * EntityChangedEventHandler, which calls OnPollSessionChanged to build the event arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Http.Api;
using Rallatro.Http.Poll;
using Rallatro.Administration;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;
using Rallatro.Utils;
using Equipment = Rallatro.Core.Equipment;
using Node = Rallatro.Core.Node;

namespace Rallatro.Poll
{
    /// <summary>
    /// Менеджер сеансов опроса.
    /// </summary>
    public class PollSessionManager : ServerObject
    {
        /// <summary>
        /// Holds the event's subscribers; the event's add and remove accessors forward to it.
        /// </summary>
        private EntityChangedEventHandler<PollSessionChangedEventArgs> pollSessionChanged;

        /// <summary>
        /// Событие "Сеанс опроса изменился".
        /// </summary>
        public event EventHandler<PollSessionChangedEventArgs> PollSessionChanged
        {
            add { pollSessionChanged.AddEventHandler(value); }
            remove { pollSessionChanged.RemoveEventHandler(value); }
        }

        internal PollSessionManager(RallatroServer server) : base(server)
        {
            // Links notifications for the PollSession entity type to OnPollSessionChanged, which
            // converts each raw notification into PollSessionChangedEventArgs.
            pollSessionChanged = new EntityChangedEventHandler<PollSessionChangedEventArgs>(Server,
                Interop.EntityType.PollSession, this, OnPollSessionChanged);
        }

        /// <summary>
        /// Starts all lookups before awaiting any, so the node, port and equipment requests overlap
        /// instead of running one after another.
        /// </summary>
        private async Task<PollSessionChangedEventArgs> OnPollSessionChanged(Interop.EntityChangedNotifyParameters notifyData)
        {
            Models.PollSession pollSessionModel = notifyData.Entity.Deserialize<Models.PollSession>();

            Task<Node> getNodeTask = pollSessionModel.NodeId == null ? null : Server.Nodes.GetByIdAsync(pollSessionModel.NodeId.Value);
            Task<Equipment> getEquipmentTask = null;
            Task<PollPort> getPortTask = null;

            PollPort pollPort = null;
            Equipment commEquipment = null;

            // A lifted comparison on a nullable ID: null, 0 or a negative ID all give false, so
            // the port is fetched only for a positive ID.
            if (pollSessionModel.PollPortId > 0)
                getPortTask = Server.PollPorts.GetByIdAsync(pollSessionModel.PollPortId.Value);
            if (pollSessionModel.CommEquipmentId != null)
                getEquipmentTask = Server.Equipment.GetByIdAsync(pollSessionModel.CommEquipmentId.Value);

            // A lookup that was never started leaves its value null, and PollSession receives that
            // null.
            Node node = getNodeTask == null ? null : await getNodeTask;
            if (getPortTask != null)
                pollPort = await getPortTask;
            if (getEquipmentTask != null)
                commEquipment = await getEquipmentTask;

            PollSession pollSession = new PollSession(pollSessionModel, pollPort, node, commEquipment, Server);
            return new PollSessionChangedEventArgs(notifyData.Operation, notifyData.EntityId, pollSession);
        }

        /// <summary>
        /// Возвращает список сеансов опроса для указанного задания опроса.
        /// </summary>
        /// <param name="pollTaskId">ID задания опроса.</param>
        public async Task<PollSession[]> GetListByTaskId(int pollTaskId)
        {
            var response = await Client.GetPollSessionsForTask(pollTaskId.ToId()).ConfigureAwait(false);

            return await GetListFromResponse(response);
        }

        /// <summary>
        /// Возвращает коллекцию сеансов опроса для указанной точки учёта.
        /// </summary>
        /// <param name="measurePointId">Точка учёта.<br/>
        /// Задайте значение null чтобы вернуть сеансы опроса по всем точкам учёта.</param>
        /// <param name="startDate">Начальная дата и время.</param>
        /// <param name="endDate">Конечная дата и время.</param>
        public async Task<PollSession[]> GetListByMeasurePointIdAsync(int? measurePointId, DateTime startDate, DateTime endDate)
        {
            // A null measurePointId selects the unfiltered query, which returns sessions for all
            // measure points within the date range.
            Task<ICollection<Models.PollSession>> responseTask;
            var client = new PollSessionsClient(Client);
            if (measurePointId.HasValue)
                responseTask = client.GetPollSessionsByMeasurePointAsync(measurePointId.Value, startDate, endDate);
            else
                responseTask = client.GetPollSessionsAsync(startDate, endDate);
            ICollection<Models.PollSession> response = await responseTask.ConfigureAwait(false);

            return await GetListFromResponse(response);
        }

        /// <summary>
        /// Возвращает список сеансов опроса для указанного оборудования.
        /// </summary>
        /// <param name="equipment">Оборудование.</param>
        /// <param name="startDate">Начальная дата и время.</param>
        /// <param name="endDate">Конечная дата и время.</param>
        public async Task<PollSession[]> GetListByEquipmentAsync(Equipment equipment, DateTime startDate, DateTime endDate)
        {
            if (equipment == null) throw new ArgumentNullException(nameof(equipment));
            // The null check runs before any request is sent.
            var response = await Client.GetPollSessionsForEquipment(equipment.Id.ToId(), startDate, endDate);
            return await GetListFromResponse(response);
        }
        
        /// <summary>
        /// Возвращает список сеансов опроса для указанного порта опроса.
        /// </summary>
        /// <param name="pollPort">Порт опроса.</param>
        public async Task<PollSession[]> GetPollSessionListByPortAsync(PollPort pollPort)
        {
            var response = await Client.GetPollSessionsForPort(pollPort.Id.ToId()).ConfigureAwait(false);
            return await GetListFromResponse(response).ConfigureAwait(false);
        }

        /// <summary>
        /// Возвращает сообщения системного журнала для указанного сеанса опроса.
        /// </summary>
        /// <param name="pollSessionId">ID сеанса опроса.</param>
        public async Task<PollLogRecord[]> GetLogByIdAsync(int pollSessionId)
        {
            PollSessionLogMessage[] response = await Client.GetPollSessionLog(pollSessionId.ToId()).ConfigureAwait(false);

            // Produces one PollLogRecord per returned message, in the server's order.
            return response.Select(x => new PollLogRecord(x)).ToArray();
        }

        /// <summary>
        /// Unlike the notification path, sessions built here always get a null poll port. The
        /// response is enumerated three times, so it has to be a collection that can be read
        /// repeatedly.
        /// </summary>
        private async Task<PollSession[]> GetListFromResponse(IEnumerable<Models.PollSession> response)
        {
            // Loads each referenced node and equipment item once for the whole list instead of
            // once per session.
            Dictionary<int, Node> nodeDict = await GetNodes(response);
            Dictionary<int, Equipment> commEquipment = await GetCommEquipment(response);

            List<PollSession> pollSessionList = new List<PollSession>();
            foreach (Models.PollSession pollSession in response)
            {
                pollSessionList.Add(new PollSession(pollSession, null, GetPollSessionNode(pollSession, nodeDict),
                    GetPollSessionCommEquipment(pollSession, commEquipment), Server));
            }

            return pollSessionList.ToArray();
        }

        private async Task<Dictionary<int, Equipment>> GetCommEquipment(
            IEnumerable<Models.PollSession> pollSessionList)
        {
            // Equipment IDs are passed on as they stand, while node IDs below go through Distinct.
            var equipmentId = pollSessionList.Where(x => x.CommEquipmentId != null).Select(x =>
                x.CommEquipmentId.Value).ToArray();
            var commEquipmentList = await Server.Equipment.GetListAsync(equipmentId);
            return commEquipmentList.ToDictionary(x => x.Id);
        }

        private async Task<Dictionary<int, Node>> GetNodes(IEnumerable<Models.PollSession> sessionList)
        {
            // Distinct means a node shared by many sessions is requested only once; for example,
            // node IDs 5, 5, 7 become 5, 7.
            var nodeIdList = sessionList.Where(x => x.NodeId != null).Select(x => x.NodeId.Value).Distinct();
            var nodeList = await Server.Nodes.GetListAsync(nodeIdList);
            return nodeList.ToDictionary(x => x.Id);
        }

        /// <summary>
        /// A node that the lookup did not return is treated as absent and yields null, with no
        /// error.
        /// </summary>
        static private Node GetPollSessionNode(Models.PollSession pollSession, Dictionary<int, Node> nodesDict)
        {
            if (pollSession.NodeId == null)
                return null;
            Node node;
            return nodesDict.TryGetValue(pollSession.NodeId.Value, out node) ? node : null;
        }

        /// <summary>
        /// Unlike missing nodes, missing equipment throws, so a single unresolvable equipment ID
        /// makes the whole list call fail.
        /// </summary>
        static private Equipment GetPollSessionCommEquipment(Models.PollSession pollSession, Dictionary<int, Equipment> equipmentDict)
        {
            if (pollSession.CommEquipmentId == null)
                return null;
            Equipment equipment;
            if (!equipmentDict.TryGetValue(pollSession.CommEquipmentId.Value, out equipment))
                throw new InvalidOperationException($"Коммуникационное оборудование ID={pollSession.CommEquipmentId.Value}, указанное в сеансе опроса ID={pollSession.Id}, отсутствует в списке разрешённого пользователю оборудования.");
            return equipment;
        }
    }
}
