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
    /// Клиент REST API для работы с портами опроса.
    /// </summary>
    public class PollPortsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public PollPortsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает статистику GSM порта опроса за период.
        /// </summary>
        public Task<GetPollPortGsmStatisticsResponseParameters> GetStatisticsByIdAsync(int id, DateTime startDate, DateTime endDate, string timeZone)
        {
            // The time zone is sent as its own string parameter next to the interval. The DateTime
            // values are passed on exactly as the caller gives them, with no conversion in this
            // method.
            return GetJsonAsync<GetPollPortGsmStatisticsResponseParameters>(Route("Poll/PollPorts").AddRoute(id).AddRoute("Statistics").AddDateInterval(startDate, endDate).AddParameter("timeZone", timeZone));
        }

        /// <summary>
        /// Получает сводную статистику GSM портов опроса.
        /// </summary>
        public Task<ICollection<PollPortSummaryStatistics>> GetSummaryStatisticsAsync()
        {
            // Takes no id and no period, and returns one collection that covers the ports
            // together, unlike GetStatisticsByIdAsync.
            return GetJsonAsync<ICollection<PollPortSummaryStatistics>>(Route("Poll/PollPorts/Statistics"));
        }
    }
}
