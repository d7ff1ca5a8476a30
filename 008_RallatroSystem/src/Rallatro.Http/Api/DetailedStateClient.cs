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
    /// Клиент REST API для работы с подробным состоянием объектов.
    /// </summary>
    public class DetailedStateClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public DetailedStateClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает подробное состояние объекта учета.
        /// </summary>
        public Task<ICollection<NodeStateResponseParameters>> GetNodeStateAsync(int nodeId)
        {
            return GetJsonAsync<ICollection<NodeStateResponseParameters>>(Route("Core/DetailedState/Nodes").AddRoute(nodeId));
        }

        /// <summary>
        /// Получает подробное состояние помещения.
        /// </summary>
        public Task<NodeStateResponseParameters> GetRoomStateAsync(int roomId)
        {
            return GetJsonAsync<NodeStateResponseParameters>(Route("Core/DetailedState/Rooms").AddRoute(roomId));
        }
    }
}
