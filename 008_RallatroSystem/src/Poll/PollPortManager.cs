/*
 * Loads poll ports and poll services from the HTTP client and builds PollPort objects, linking
 * each port to its PollService by id and turning the view's group fields and session list into a
 * group object and session info. Server change notifications for ports and services are turned
 * into event args by two callbacks, with a deleted entity giving a null object. Factory methods
 * create unsaved ports, services and groups. GSM summary statistics are fetched in one request and
 * matched against a freshly loaded port list, and call durations are converted from seconds to
 * minutes.
 */
using Rallatro.Administration;
using Rallatro.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Poll;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;
using Rallatro.Utils;
using PollPortModel = Rallatro.Models.PollPort;

namespace Rallatro.Poll
{
    public class PollPortManager : ServerObject
    {
        /// <summary>
        /// Each wrapper is built in the constructor with its entity type and the callback that
        /// turns a raw notification into event args, and the public events only add or remove
        /// handlers on it.
        /// </summary>
        private EntityChangedEventHandler<PollPortChangedEventArgs> pollPortChanged;
        private EntityChangedEventHandler<PollServiceChangedEventArgs> pollServiceChanged;

        public bool IsEditAllowed
        {
            // Read fresh from the server's permission set on each access; PollPort.SaveCore and
            // DeleteCore also check it before sending changes.
            get { return Server.IsPermissionGranted(AccessRight.EditPollPort); }
        }

        public event EventHandler<PollPortChangedEventArgs> PollPortChanged
        {
            add { pollPortChanged.AddEventHandler(value); }
            remove { pollPortChanged.RemoveEventHandler(value); }
        }

        public event EventHandler<PollServiceChangedEventArgs> PollServiceChanged
        {
            add { pollServiceChanged.AddEventHandler(value); }
            remove { pollServiceChanged.RemoveEventHandler(value); }
        }

        public PollPortManager(RallatroServer server) : base(server)
        {
            this.pollPortChanged = new EntityChangedEventHandler<PollPortChangedEventArgs>(server,
                EntityType.PollPort, PollPortChangedCallback, this);
            this.pollServiceChanged = new EntityChangedEventHandler<PollServiceChangedEventArgs>(server,
   EntityType.PollService, PollServiceChangedCallback, this);

        }

        /// <summary>
        /// For a deleted port no entity is read and PollPort is null. Otherwise the view comes from
        /// Entity, the owning service comes from AdditionalData, and a new PollService object is
        /// built for the event.
        /// </summary>
        private PollPortChangedEventArgs PollPortChangedCallback(EntityChangedNotifyParameters notifyData)
        {
            PollPort pollPort;

            if (notifyData.Operation == EntityOperationType.Deleted)
            {
                pollPort = null;
            }
            else
            {
                var pollPortView = notifyData.Entity.Deserialize<PollPortView>();

                var pollServiceModel = notifyData.AdditionalData.Deserialize<Models.PollService>();
                var pollService = new PollService(pollServiceModel, Server);

                pollPort = CreatePollPortFromModel(pollPortView, pollService);
            }

            return new PollPortChangedEventArgs(notifyData.Operation, notifyData.EntityId, pollPort);
        }

        private PollServiceChangedEventArgs PollServiceChangedCallback(EntityChangedNotifyParameters notifyData)
        {
            PollService pollService;

            if (notifyData.Operation == EntityOperationType.Deleted)
            {
                pollService = null;
            }
            else
            {
                pollService = new PollService(notifyData.Entity.Deserialize<Models.PollService>(), Server);
            }

            return new PollServiceChangedEventArgs(notifyData.Operation, notifyData.EntityId, pollService);
        }

        /// <summary>
        /// With an id, a single request is made and a one-element array is returned; without one,
        /// every service is loaded.
        /// </summary>
        public async Task<PollService[]> GetPollServiceList(int? pollServiceId = null)
        {
            if (pollServiceId != null)
            {
                var pollServiceModel = await Client.GetPollServiceById(pollServiceId.Value.ToId()).ConfigureAwait(false);
                var pollService = new PollService(pollServiceModel, Server);

                return new[] { pollService };
            }

            var pollServices =
                from item in await Client.GetPollServices().ConfigureAwait(false)
                select new PollService(item, Server);
            return pollServices.ToArray();
        }

        public Task<PollPort> GetByIdAsync(int pollPortId)
        {
            return GetByIdInternal(pollPortId);
        }

        /// <summary>
        /// Makes two requests in order: the port first, then its owning service by the
        /// PollServiceId in the reply, so the dictionary always holds the one service the port
        /// needs.
        /// </summary>
        private async Task<PollPort> GetByIdInternal(int pollPortId)
        {
            var response = await Client.GetPollPortById(pollPortId.ToId()).ConfigureAwait(false);

            var id = response.Port.PollServiceId;
            var pollServiceList = await GetPollServiceList(id).ConfigureAwait(false);

            // Yield wraps the single reply as a sequence so the shared list builder can be reused,
            // and FirstOrDefault takes its one result.
            var port = CreatePollPortArrayInternal(response.Yield(),
                pollServiceList.ToDictionary(x => x.Id)).FirstOrDefault();

            return port;
        }

        public Task<PollPort[]> GetListAsync()
        {
            return GetListInternal(null);
        }

        public Task<PollPort[]> GetListAsync(CommunicationLink commLinkType)
        {
            return GetListInternal(commLinkType);
        }

        public async Task<PollPort[]> GetEnabledPortsAsync(CommunicationLink commLinkType)
        {
            // Filtering by IsEnabled happens on the client after the whole list for the link type
            // is loaded.
            return (await GetListInternal(commLinkType).ConfigureAwait(false)).Where(x => x.IsEnabled).ToArray();
        }

        private async Task<PollPort[]> GetListInternal(CommunicationLink? commLinkType)
        {
            // All services are loaded before the ports so each port can find its service; a
            // duplicate service id would make ToDictionary throw.
            var pollServiceList = await GetPollServiceList().ConfigureAwait(false);
            var pollPorts = await Client.GetPollPortList(commLinkType).ConfigureAwait(false);
            return CreatePollPortArrayInternal(pollPorts, pollServiceList.ToDictionary(x => x.Id));
        }

        public PollPort NewPollPort(String title)
        {
            return new PollPort(title, Server);
        }

        public PollService NewPollService(String title)
        {
            return new PollService(title, Server);
        }

        public async Task<string> GeneratePollServiceToken()
        {
            var routeBuilder = ApiRouteBuilder.CreateDefault("Poll/PollServices/Token/Generate", null);
            // Sends a PUT with no body and returns only the token from the reply.
            var response = await Client.PutAsync<GeneratePollServiceTokenResponseParameters>(routeBuilder.ToString(), null).ConfigureAwait(false);
            return response.Token;
        }

        internal PollPort[] CreatePollPortArrayInternal(IEnumerable<PollPortView> pollPortArray, IDictionary<int, PollService> pollServiceDict)
        {
            // A null sequence gives an empty array instead of an exception.
            if (pollPortArray == null)
            {
                return new PollPort[0];
            }

            var res = new List<PollPort>();
            foreach (var item in pollPortArray)
            {
                // Every port's service must be in the dictionary, or the indexer throws
                // KeyNotFoundException.
                var pollService = pollServiceDict[item.Port.PollServiceId];
                res.Add(CreatePollPortFromModel(item, pollService));
            }

            return res.ToArray();
        }

        internal PollPort CreatePollPortFromModel(PollPortView portView, PollService pollService)
        {
            var pollPortSessionsInfo = new List<PollPort.PollPortSessionInfo>();

            if (portView.PollPortSessions != null)
            {
                // Sessions lacking a port id or a task id are skipped, so they are not counted in
                // PollSessionCount; for example three sessions with one null TaskId give a count
                // of 2.
                var pollPortSessions = portView.PollPortSessions
                    .Where(x => x.PollPortId != null && x.TaskId != null);

                foreach (var item in pollPortSessions)
                {
                    pollPortSessionsInfo.Add(new PollPort.PollPortSessionInfo(item.Id, (int)item.TaskId, item.TaskTitle, (int)item.PollPortId));
                }
            }

            PollPortGroup group = null;

            if (portView.Port.GroupId != null)
            {
                // The group is built from the view's id and title without a separate request.
                group = new PollPortGroup((int)portView.Port.GroupId, portView.GroupTitle, Server);
            }

            return new PollPort(portView, group, pollPortSessionsInfo.ToArray(), pollService, Server);
        }

        #region PortGroups

        public async Task<PollPortGroup[]> GetGroupListAsync()
        {
            var groups = from item in await Client.GetPollPortGroupList().ConfigureAwait(false)
                         select new PollPortGroup(item.Id, item.Title, Server);
            return groups.ToArray();
        }

        public PollPortGroup NewPollPortGroup(String title)
        {
            return new PollPortGroup(title, Server);
        }
        #endregion

        #region Statistics

        public async Task<PollPortGsmSummaryStatistics[]> GetGsmSummaryStatisticsAsync()
        {
            var client = new PollPortsClient(Client);
            var response = await client.GetSummaryStatisticsAsync().ConfigureAwait(false);
            // Ports of every link type are loaded so that any port in the summary can be matched.
            var pollPorts = await GetListInternal(null);

            return CreatePollPortStatisticsArrayFromInteropObjects(response, pollPorts.ToDictionary(x => x.Id));
        }

        private PollPortGsmSummaryStatistics[] CreatePollPortStatisticsArrayFromInteropObjects(ICollection<PollPortSummaryStatistics> objSummary, IDictionary<int, PollPort> pollPorts)
        {
            var statsList = new List<PollPortGsmSummaryStatistics>(objSummary.Count);

            foreach (var objStats in objSummary)
            {
                PollPort pollPort;
                // Summary entries whose port is not in the loaded list are dropped without an
                // error.
                if (!pollPorts.TryGetValue(objStats.PollPortId, out pollPort))
                {
                    continue;
                }

                // Durations are divided by 60 with truncation, for example 59 seconds gives 0
                // minutes, and the constructor truncates the signal level to a byte, for example
                // 73.9 gives 73.
                statsList.Add(new PollPortGsmSummaryStatistics(pollPort,
                    objStats.TodayCallCount, objStats.TodayCallsDuration / 60, objStats.TodayTraffic,
                    objStats.YesterdayCallCount, objStats.YesterdayCallsDuration / 60, objStats.YesterdayTraffic,
                    objStats.ThisMonthCallCount, objStats.ThisMonthCallsDuration / 60, objStats.ThisMonthTraffic,
                    objStats.PrevMonthCallCount, objStats.PrevMonthCallsDuration / 60, objStats.PrevMonthTraffic,
                    objStats.LastSignalLevel));
            }

            return statsList.ToArray();
        }


        #endregion

        public Task<PollPortStatus> GetPortStatusAsync()
        {
            return Client.GetPollPortStatus();
        }
    }
}
