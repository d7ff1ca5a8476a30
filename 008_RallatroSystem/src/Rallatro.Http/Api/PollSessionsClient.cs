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
    /// Клиент REST API для работы с сеансами опроса.
    /// </summary>
    public class PollSessionsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public PollSessionsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает сеансы опроса за период.
        /// </summary>
        public Task<ICollection<PollSession>> GetPollSessionsAsync(DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<PollSession>>(Route("Poll/PollSessions").AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Получает сеансы опроса точки учета за период.
        /// </summary>
        public Task<ICollection<PollSession>> GetPollSessionsByMeasurePointAsync(int measurePointId, DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<PollSession>>(Route("Poll/PollSessions/MeasurePoint").AddRoute(measurePointId).AddDateInterval(startDate, endDate));
        }
    }
}
