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
    /// Клиент REST API для работы с работами на объектах учета.
    /// </summary>
    public class NodeJobsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public NodeJobsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает работу по идентификатору.
        /// </summary>
        public Task<GetNodeJobResponseParameters> GetByIdAsync(int id)
        {
            return GetJsonAsync<GetNodeJobResponseParameters>(Route("Core/NodeJobs").AddRoute(id));
        }

        /// <summary>
        /// Получает список работ (только незавершенные, если задано).
        /// </summary>
        public Task<GetNodeJobResponseParameters> GetListAsync(bool getNotCompleted)
        {
            return GetJsonAsync<GetNodeJobResponseParameters>(Route("Core/NodeJobs").AddParameter("getNotCompleted", getNotCompleted));
        }

        /// <summary>
        /// Получает работы, связанные с нештатной ситуацией.
        /// </summary>
        public Task<GetNodeJobResponseParameters> GetIncidentRelatedListAsync(int incidentId)
        {
            return GetJsonAsync<GetNodeJobResponseParameters>(Route("Core/NodeJobs/Incident").AddRoute(incidentId));
        }

        /// <summary>
        /// Изменяет состояние работы.
        /// </summary>
        public Task ChangeStateAsync(int id, NodeJobState state, int? resolutionId, DateTime? factEndDate)
        {
            return PutJsonAsync(Route("Core/NodeJobs").AddRoute(id).AddRoute("State"), new { State = state, ResolutionId = resolutionId, FactEndDate = factEndDate });
        }
    }
}
