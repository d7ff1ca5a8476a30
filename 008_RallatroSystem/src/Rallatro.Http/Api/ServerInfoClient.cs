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
    /// Клиент REST API для работы с сведениями о сервере.
    /// </summary>
    public class ServerInfoClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public ServerInfoClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает версию и время сервера.
        /// </summary>
        public Task<ServerInfo> GetServerInfoAsync()
        {
            return GetJsonAsync<ServerInfo>(Route("ServerInfo"));
        }
    }
}
