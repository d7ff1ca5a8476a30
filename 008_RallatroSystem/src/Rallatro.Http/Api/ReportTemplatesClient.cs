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
    /// Клиент REST API для работы с шаблонами отчетов.
    /// </summary>
    public class ReportTemplatesClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public ReportTemplatesClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает шаблон отчета.
        /// </summary>
        public Task<EditReportTemplateResponse> CreateAsync(Models.ReportTemplate template)
        {
            return PostJsonAsync<EditReportTemplateResponse>(Route("Reporting/ReportTemplates"), template);
        }

        /// <summary>
        /// Изменяет шаблон отчета.
        /// </summary>
        public Task<EditReportTemplateResponse> UpdateAsync(int id, Models.ReportTemplate template)
        {
            return PutJsonAsync<EditReportTemplateResponse>(Route("Reporting/ReportTemplates").AddRoute(id), template);
        }
    }
}
