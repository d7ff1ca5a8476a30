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
    /// Клиент REST API для работы с заданиями формирования отчетов.
    /// </summary>
    public class AutoReportingTasksClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public AutoReportingTasksClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает задание формирования отчетов.
        /// </summary>
        public Task<GetReportGeneratingTaskResponseParameters> GetByIdAsync(int id, bool getNodes, bool getAccounts)
        {
            return GetJsonAsync<GetReportGeneratingTaskResponseParameters>(Route("Tasks/AutoReportingTasks").AddRoute(id).AddParameter("getNodes", getNodes).AddParameter("getAccounts", getAccounts));
        }

        /// <summary>
        /// Создает задание формирования отчетов.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateAsync(EditReportGeneratingTaskRequestParameters request)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Tasks/AutoReportingTasks"), request);
        }

        /// <summary>
        /// Изменяет задание формирования отчетов.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateAsync(int id, EditReportGeneratingTaskRequestParameters request)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Tasks/AutoReportingTasks").AddRoute(id), request);
        }
    }
}
