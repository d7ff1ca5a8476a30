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
    /// Клиент REST API для работы с экспортом данных.
    /// </summary>
    public class ExportClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public ExportClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Экспортирует данные точек учета за период.
        /// </summary>
        public Task<ExportDataResponseParameters> ExportDataAsync(DateTime startDate, DateTime endDate, ExportDataRequestParameters request)
        {
            return PutJsonAsync<ExportDataResponseParameters>(Route("Data/Export").AddDateInterval(startDate, endDate), request);
        }

        /// <summary>
        /// Экспортирует все данные точек учета.
        /// </summary>
        public Task<ExportDataResponseParameters> ExportAllDataAsync(ExportDataRequestParameters request)
        {
            return PutJsonAsync<ExportDataResponseParameters>(Route("Data/Export/All"), request);
        }
    }
}
