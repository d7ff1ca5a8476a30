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
    /// Клиент REST API для работы с пользовательскими настройками диагностики объектов учета.
    /// </summary>
    public class NodeUserDiagParamsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public NodeUserDiagParamsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает пользовательские настройки диагностики объекта учета.
        /// </summary>
        public Task<ICollection<UserDiagParam>> GetAsync(int nodeId)
        {
            return GetJsonAsync<ICollection<UserDiagParam>>(Route("Core/Nodes").AddRoute(nodeId).AddRoute("UserDiagParams"));
        }

        /// <summary>
        /// Задает пользовательские настройки диагностики объекта учета.
        /// </summary>
        public Task SetAsync(int nodeId, IEnumerable<UserDiagParam> parameters)
        {
            return PutJsonAsync(Route("Core/Nodes").AddRoute(nodeId).AddRoute("UserDiagParams"), parameters?.ToArray());
        }
    }
}
