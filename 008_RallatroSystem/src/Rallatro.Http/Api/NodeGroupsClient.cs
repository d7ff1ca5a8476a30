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
    /// Клиент REST API для работы с группами объектов учета.
    /// </summary>
    public class NodeGroupsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public NodeGroupsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает группу объектов учета.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateAsync(NodeGroupEditRequestParameters request)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Core/NodeGroups"), request);
        }

        /// <summary>
        /// Изменяет группу объектов учета.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateAsync(int id, NodeGroupEditRequestParameters request)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Core/NodeGroups").AddRoute(id), request);
        }

        /// <summary>
        /// Удаляет группу объектов учета.
        /// </summary>
        public Task DeleteAsync(int id)
        {
            return DeleteJsonAsync(Route("Core/NodeGroups").AddRoute(id));
        }

        /// <summary>
        /// Получает группу объектов учета.
        /// </summary>
        public Task<Models.NodeGroupWithMembers> GetByIdAsync(int id)
        {
            return GetJsonAsync<Models.NodeGroupWithMembers>(Route("Core/NodeGroups").AddRoute(id));
        }

        /// <summary>
        /// Получает группы объектов учета.
        /// </summary>
        public Task<Models.NodeGroupWithMembers[]> GetListAsync()
        {
            return GetJsonAsync<Models.NodeGroupWithMembers[]>(Route("Core/NodeGroups"));
        }

        /// <summary>
        /// Получает иерархические группы объектов учета.
        /// </summary>
        public Task<Models.NodeGroupWithMembers[]> GetTreeGroupsAsync()
        {
            return GetJsonAsync<Models.NodeGroupWithMembers[]>(Route("Core/NodeGroups/Tree"));
        }
    }
}
