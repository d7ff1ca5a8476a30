/*
 * Fetches incidents from the server and raises change notifications for them. Queries go through
 * an IncidentsClient built over the inherited Client, or through Client directly for a single
 * incident. The results then pass through the IncidentObjectToIncident overloads, which convert
 * DiagDate to local time and wrap each model in an Incident bound to Server. Notifications arrive
 * through an EntityChangedEventHandler registered for EntityType.Incident in the constructor,
 * which calls IncidentChangedCallback to build each event's arguments. The Is...Allowed properties
 * ask Server for a permission on each read.
 */
using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Serialization.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Diag
{
    public class IncidentManager : ServerObject
    {
        /// <summary>
        /// Wraps the server subscription for incident changes. It is created in the constructor and
        /// invokes IncidentChangedCallback to turn each notification into IncidentChangedEventArgs.
        /// </summary>
        private EntityChangedEventHandler<IncidentChangedEventArgs> incidentChanged;

        /// <summary>
        /// Subscriptions are forwarded to the shared handler object rather than kept in a delegate
        /// field of this class.
        /// </summary>
        public event EventHandler<IncidentChangedEventArgs> IncidentChanged
        {
            add { incidentChanged.AddEventHandler(value); }
            remove { incidentChanged.RemoveEventHandler(value); }
        }

        /// <summary>
        /// For a Deleted operation, no entity is deserialized and the args carry only the operation
        /// and EntityId, with a null Incident. For any other operation, the payload is read as an
        /// IncidentView so the service company, serviceman, device description and system type can
        /// fill the Incident.
        /// </summary>
        private IncidentChangedEventArgs IncidentChangedCallback(EntityChangedNotifyParameters notifyParam)
        {
            Incident incident;
            if (notifyParam.Operation == EntityOperationType.Deleted)
                incident = null;
            else
            {
                var incidentView = notifyParam.Entity.Deserialize<IncidentView>();
                // DateTime.ToLocalTime treats an Unspecified kind as UTC and leaves a Local kind
                // unchanged. The converted value is written back into the deserialized model.
                incidentView.Incident.DiagDate = incidentView.Incident.DiagDate.ToLocalTime();
                incident = new Incident(incidentView.Incident, Server,
                    incidentView.ServiceCompanyTitle,
                    incidentView.ServicemanName,
                    incidentView.DeviceDescription,
                    incidentView.MeasurePointSystemType);
            }

            return new IncidentChangedEventArgs(notifyParam.Operation,
                notifyParam.EntityId, incident);
        }

        public bool IsGetAllowed
        {
            get { return Server.IsPermissionGranted(AccessRight.ViewIncident); }
        }

        public bool IsCloseAllowed
        {
            get { return Server.IsPermissionGranted(AccessRight.CloseIncident); }
        }

        public bool IsDeleteAllowed
        {
            get { return Server.IsPermissionGranted(AccessRight.DeleteIncident); }
        }

        internal IncidentManager(RallatroServer server) : base(server)
        {
            // The callback is bound here, so the IncidentChanged event works as soon as the
            // manager is constructed.
            incidentChanged = new EntityChangedEventHandler<IncidentChangedEventArgs>(server, EntityType.Incident,
                IncidentChangedCallback, this);
        }

        public async Task<Incident> GetByIdAsync(int id)
        {
            // Zero and negative identifiers are rejected before any request is sent.
            if(id <= 0)
                ThrowHelper.ThrowInvalidIdentifierException(nameof(id));

            IncidentGetResponseParameters response = await Client.GetIncidentById(id).ConfigureAwait(false);
            // This path uses the Models.Incident overload, so the company, serviceman and device
            // texts come back empty and the system type null. The incident log from the same
            // response is attached afterwards.
            Incident incident = IncidentObjectToIncident(response.Incident);
            incident.SetLogInternal(response.Log);
            return incident;
        }

        public async Task<Incident[]> GetListNewAsync(int? nodeGroupId = null)
        {
            IncidentsClient client = new IncidentsClient(Client);
            // A null nodeGroupId requests every active incident; a value restricts the request to
            // that node group.
            var r = await (nodeGroupId != null
                           ? client.GetActiveForNodeGroupAsync(nodeGroupId.Value)
                           : client.GetActiveAsync()).ConfigureAwait(false);

            return IncidentObjectArrayToIncidentArray(r);
        }

        public async Task<Incident[]> GetListAsync(DateTime startDate, DateTime endDate, int? nodeGroupId = null)
        {
            IncidentsClient client = new IncidentsClient(Client);
            // The same node-group choice as GetListNewAsync, applied to a period; both dates are
            // passed to the client as given.
            var r = await (nodeGroupId != null
                           ? client.GetForNodeGroupAndPeriodAsync(nodeGroupId.Value, startDate, endDate)
                           : client.GetForPeriodAsync(startDate, endDate)).ConfigureAwait(false);

            return IncidentObjectArrayToIncidentArray(r);
        }

        internal async Task<IncidentLogRecord[]> GetMeasurePointIncidentLog(int measurePointId, DateTime startDate, DateTime endDate)
        {
            IncidentsClient client = new IncidentsClient(Client);
            var r = await client.GetMeasurePointLogAsync(measurePointId, startDate, endDate).ConfigureAwait(false);
            // Each log model is wrapped without copying. This method makes no identifier check.
            return r.Select(x => new IncidentLogRecord(x)).ToArray();
        }

        internal async Task<Incident[]> GetMeasurePointIncidents(int measurePointId)
        {
            if (measurePointId <= 0)
                ThrowHelper.ThrowInvalidIdentifierException(nameof(measurePointId));

            IncidentsClient client = new IncidentsClient(Client);
            var r = await client.GetActiveByMeasurePointAsync(measurePointId).ConfigureAwait(false);
            // Select is lazy, so the conversions, and any ArgumentNullException for a null
            // element, happen in the ToArray call below.
            var result = r.Select(IncidentObjectToIncident);

            return result.ToArray();
        }

        internal async Task<Incident[]> GetNodeIncidents(int nodeId)
        {
            if (nodeId <= 0)
                ThrowHelper.ThrowInvalidIdentifierException(nameof(nodeId));

            IncidentsClient client = new IncidentsClient(Client);
            var r = await client.GetActiveByNodeAsync(nodeId).ConfigureAwait(false);

            return IncidentObjectArrayToIncidentArray(r);
        }

        /// <summary>
        /// DiagDate is converted in place, so the caller's model object is changed too.
        /// </summary>
        private Incident IncidentObjectToIncident(Models.Incident incident)
        {
            if(incident == null)
                throw new ArgumentNullException(nameof(incident));
            incident.DiagDate = incident.DiagDate.ToLocalTime();
            return new Incident(incident, Server,
                String.Empty,
                String.Empty,
                String.Empty,
                null);
        }

        private Incident IncidentObjectToIncident(IncidentView incident)
        {
            if(incident == null)
                throw new ArgumentNullException(nameof(incident));
            incident.Incident.DiagDate = incident.Incident.DiagDate.ToLocalTime();

            return new Incident(incident.Incident, Server,
                incident.ServiceCompanyTitle,
                incident.ServicemanName,
                incident.DeviceDescription,
                incident.MeasurePointSystemType);
        }

        /// <summary>
        /// A null sequence throws. Otherwise each view is converted in order, and a null element
        /// also throws.
        /// </summary>
        private Incident[] IncidentObjectArrayToIncidentArray(System.Collections.Generic.IEnumerable<IncidentView> incidents)
        {
            if(incidents == null)
                throw new ArgumentNullException(nameof(incidents));
            return (from i in incidents
                    select IncidentObjectToIncident(i)).ToArray();
        }
    }
}
