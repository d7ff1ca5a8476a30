using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет нештатную ситуацию.
    /// </summary>
    public class Incident : ServerUniqueObject
    {
        /// <summary>
        /// Every incident property reads through to this model; IsClosed is the only value written
        /// back.
        /// </summary>
        private Models.Incident _model;

        /// <summary>
        /// Получает тип нештатной ситуации.
        /// </summary>
        public IncidentType Type 
        { 
            get => _model.IncidentType; 
        }

        /// <summary>
        /// Получает дату начала первого интервала диагностики, который привел к возникновению нештатной ситуации.
        /// </summary>
        public DateTime StartDateTime
        {
            get => _model.StartDate;
        }

        /// <summary>
        /// Получает дату конца последнего интервала диагностики, который привел к возникновению нештатной ситуации.
        /// </summary>
        public DateTime EndDateTime
        {
            get => _model.EndDate;
        }

        /// <summary>
        /// Получает важность нештатной ситуации.
        /// </summary>
        public IncidentImportance Importance
        {
            get => _model.Importance;
        }

        /// <summary>
        /// Получает значение, определяющее, закрыта ли нештатная ситуация.
        /// </summary>
        public bool IsClosed
        {
            get => _model.IsClosed;
            // Private so that only CloseAsync changes the local closed state.
            private set => _model.IsClosed = value;
        }
       
        /// <summary>
        /// Получает описание нештатной ситуации.
        /// </summary>
        public string Description
        {
            get => _model.Description;
        }

        /// <summary>
        /// Получает краткое название объекта системы, к которому относится нештатная ситуация.
        /// </summary>
        public string ObjectTitle => _model.EntityTitle;

        /// <summary>
        /// Получает адрес объекта системы, к которому относится нештатная ситуация.
        /// </summary>
        public string Address => _model.Address;

        /// <summary>
        /// Получает дату и время, когда была обнаружена нештатная ситуация.
        /// </summary>
        public DateTime DetectionDateTime => _model.DiagDate;

        /// <summary>
        /// Получает краткое описание нештатной ситуации (отображается в списке НС диагностики).
        /// </summary>
        public string ShortDescription => _model.ShortDesc;

        /// <summary>
        /// Получает идентификатор вычислителя, к которому относится нештатная ситуация.
        /// </summary>
        public int NodeId => _model.NodeId;

        /// <summary>
        /// Получает тип данных, связанный с нештатной ситуацией.
        /// </summary>
        public DeviceDataType DataType => _model.DataType;

        /// <summary>
        /// Получает идентификатор точки учета, к которой относится нештатная ситуация.
        /// </summary>
        public int? MeasurePointId => _model.MeasurePointId;

        /// <summary>
        /// Получает список журнала работы нештатной ситуации.
        /// </summary>
        public ReadOnlyCollection<IncidentLogRecord> Log { get; private set; }

        /// <summary>
        /// Получает краткое название сервисной компании, оснастившей объекты.
        /// </summary>
        public string ServiceCompanyTitle { get; }

        /// <summary>
        /// Получает название обслуживающей организации.
        /// </summary>
        public string ServicemanName { get; }

        /// <summary>
        /// Получает краткое описание устройства, к которому относится нештатная ситуация.
        /// </summary>
        public string DeviceDescription { get; }

        /// <summary>
        /// Получает тип системы, в которой выполняется расчет объема/расхода.
        /// </summary>
        public SystemType? MeasurePointSystemType { get; }

        internal Incident(Models.Incident incident, RallatroServer server,
            string serviceCompanyTitle, string servicemanName, 
            string deviceDescription,
            SystemType? measurePointSystemType) 
            : base(incident.Id, server)
        {
            _model = incident ?? throw new ArgumentNullException(nameof(incident));
            ServiceCompanyTitle = serviceCompanyTitle;
            ServicemanName = servicemanName;
            DeviceDescription = deviceDescription;
            MeasurePointSystemType = measurePointSystemType;
        }

        /// <summary>
        /// Replaces Log with a read-only snapshot. Null throws, an empty array gives an empty log.
        /// Log stays null until this method or GetLogAsync has run.
        /// </summary>
        internal void SetLogInternal(IncidentLog[] log)
        {
            if (log == null)
                throw new ArgumentNullException(nameof(log));
            
            Log = new ReadOnlyCollection<IncidentLogRecord>(log.Select(x => new IncidentLogRecord(x)).ToArray());
        }

        /// <summary>
        /// Асинхронно получает вычислитель, к которому присоединен узел учета.
        /// </summary>
        public Task<Rallatro.Core.Node> GetNodeAsync(NodeInfoFlags flags = NodeInfoFlags.None)
        {
            // The node is requested from the server on every call; nothing is cached here.
            return Server.Nodes.GetByIdAsync(NodeId, flags);
        }

        /// <summary>
        /// Асинхронно получает точку учета.
        /// </summary>
        public Task<Rallatro.Core.MeasurePoint> GetMeasurePointAsync(MeasurePointInfoFlags flags = MeasurePointInfoFlags.None)
        {
            // An incident without a measure point throws rather than returning null, so callers
            // should check MeasurePointId first.
            if (MeasurePointId == null)
            {
                throw new NotSupportedException("Эта нештатная ситуация не содержит информации о точке учета.");
            }
            return Server.MeasurePoints.GetByIdAsync(MeasurePointId.Value, flags);
        }

        /// <summary>
        /// Асинхронно получает список журнала работы нештатной ситуации.
        /// </summary>
        public async Task<IncidentLogRecord[]> GetLogAsync()
        {
            // The log is refreshed by fetching the whole incident again; only its Log is kept, and
            // the other properties of this instance keep their old values.
            var incident = await Server.Incidents.GetByIdAsync(Id);
            Log = incident.Log;
            return Log.ToArray();
        }

        /// <summary>
        /// Асинхронно закрывает нештатную ситуацию.
        /// </summary>
        public async Task CloseAsync()
        {
            // Checks only the local flag; an incident closed elsewhere after this instance was
            // loaded is still sent to the server.
            if (IsClosed)
            {
                throw new InvalidOperationException("Нештатная ситуация уже закрыта.");
            }
            await new IncidentsClient(Client).CloseIncidentAsync(Id).ConfigureAwait(false);
            // Set only after the server call succeeds, so a failed call leaves the incident open
            // and the close can be retried.
            IsClosed = true;
        }

        /// <summary>
        /// Асинхронно удаляет нештатную ситуацию.
        /// </summary>
        public Task DeleteAsync()
        {
            return Client.DeleteIncident(Id);
        }

        /// <summary>
        /// Асинхронно получает данные по нештатной ситуации.
        /// </summary>
        public async Task<List<IncidentData>> GetDataAsync()
        {
            // An empty list is returned when the server replies with status 204 or returns null;
            // other API errors propagate to the caller.
            var result = new List<IncidentData>();
            try
            {
                var data = await new IncidentsClient(Client).GetIncidentDataAsync(Id).ConfigureAwait(false);
                if (data != null)
                {
                    foreach (var item in data)
                    {
                        // Each item is converted with its own data type and resource, so items in
                        // one result can hold different kinds of data.
                        var consumption = MeasurePointData.ConvertToConsumptionRecordCollection(item.Consumption, item.DataType, item.Resource);
                        var dataCollection = new MeasurePointConsumptionRecordCollection(item.DataType);
                        dataCollection.AddRange(consumption);
                        result.Add(new IncidentData(dataCollection, item.MeasurePointId, item.MeasurePointTitle, item.Resource));
                    }
                }
            }
            catch (ApiException ex) when (ex.StatusCode == 204)
            {
            }
            return result;
        }
    }
}
