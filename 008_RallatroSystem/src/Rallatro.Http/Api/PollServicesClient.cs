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
    /// Клиент REST API для работы с сервисами опроса.
    /// </summary>
    public class PollServicesClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public PollServicesClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает сервис опроса.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateAsync(PollService service)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Poll/PollServices"), service);
        }

        /// <summary>
        /// Изменяет сервис опроса.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateAsync(int id, PollService service)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Poll/PollServices").AddRoute(id), service);
        }

        /// <summary>
        /// Удаляет сервис опроса.
        /// </summary>
        public Task DeleteAsync(int id)
        {
            return DeleteJsonAsync(Route("Poll/PollServices").AddRoute(id));
        }
    }
}
