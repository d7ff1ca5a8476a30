using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Interop.Login;
using Rallatro.Models;
using Rallatro.Models.Analysis;
using Rallatro.Models.Analysis.Nodes.ContractAnalysis;
using Rallatro.Models.Diagrams;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Клиент REST API для работы с нештатными ситуациями.
    /// </summary>
    public class IncidentsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public IncidentsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Закрывает нештатную ситуацию.
        /// </summary>
        public Task CloseIncidentAsync(int id)
        {
            return PutJsonAsync(Route("Incidents").AddRoute(id).AddRoute("Close"), null);
        }

        /// <summary>
        /// Получает данные точек учета, на которых зафиксирована нештатная ситуация.
        /// </summary>
        public Task<ICollection<MeasurePointIncidentDataResponse>> GetIncidentDataAsync(int id)
        {
            return GetJsonAsync<ICollection<MeasurePointIncidentDataResponse>>(Route("Incidents").AddRoute(id).AddRoute("Data"));
        }

        /// <summary>
        /// Получает активные нештатные ситуации.
        /// </summary>
        public Task<ICollection<IncidentView>> GetActiveAsync()
        {
            return GetJsonAsync<ICollection<IncidentView>>(Route("Incidents/Active"));
        }

        /// <summary>
        /// Получает активные нештатные ситуации группы объектов учета.
        /// </summary>
        public Task<ICollection<IncidentView>> GetActiveForNodeGroupAsync(int nodeGroupId)
        {
            return GetJsonAsync<ICollection<IncidentView>>(Route("Incidents/Active/NodeGroup").AddRoute(nodeGroupId));
        }

        /// <summary>
        /// Получает нештатные ситуации за период.
        /// </summary>
        public Task<ICollection<IncidentView>> GetForPeriodAsync(DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<IncidentView>>(Route("Incidents").AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Получает нештатные ситуации группы объектов учета за период.
        /// </summary>
        public Task<ICollection<IncidentView>> GetForNodeGroupAndPeriodAsync(int nodeGroupId, DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<IncidentView>>(Route("Incidents/NodeGroup").AddRoute(nodeGroupId).AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Получает журнал нештатных ситуаций точки учета за период.
        /// </summary>
        public Task<ICollection<IncidentLog>> GetMeasurePointLogAsync(int measurePointId, DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<IncidentLog>>(Route("Incidents/Log/MeasurePoint").AddRoute(measurePointId).AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Получает активные нештатные ситуации точки учета.
        /// </summary>
        public Task<ICollection<IncidentView>> GetActiveByMeasurePointAsync(int measurePointId)
        {
            return GetJsonAsync<ICollection<IncidentView>>(Route("Incidents/Active/MeasurePoint").AddRoute(measurePointId));
        }

        /// <summary>
        /// Получает активные нештатные ситуации объекта учета.
        /// </summary>
        public Task<ICollection<IncidentView>> GetActiveByNodeAsync(int nodeId)
        {
            return GetJsonAsync<ICollection<IncidentView>>(Route("Incidents/Active/Node").AddRoute(nodeId));
        }
    }
}
