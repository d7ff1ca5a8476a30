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
    /// Клиент REST API для работы с территориями.
    /// </summary>
    public class TerritoriesClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public TerritoriesClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает список территорий.
        /// </summary>
        public Task<ICollection<Models.Territory>> GetListAsync()
        {
            return GetJsonAsync<ICollection<Models.Territory>>(Route("Core/Territories"));
        }
    }
}
