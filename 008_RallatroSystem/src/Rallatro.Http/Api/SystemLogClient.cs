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
    /// Клиент REST API для работы с системным журналом.
    /// </summary>
    public class SystemLogClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public SystemLogClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает записи системного журнала за период.
        /// </summary>
        public Task<ICollection<Models.SystemLogRecord>> GetSystemLogAsync(DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<Models.SystemLogRecord>>(Route("Admin/SystemLog").AddDateInterval(startDate, endDate));
        }
    }
}
