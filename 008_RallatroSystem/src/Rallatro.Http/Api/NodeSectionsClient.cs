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
    /// Клиент REST API для работы с секциями объектов учета.
    /// </summary>
    public class NodeSectionsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public NodeSectionsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает секцию объекта учета.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateSectionAsync(int nodeId, NodeSection section)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Core/NodeSections/Node").AddRoute(nodeId), section);
        }

        /// <summary>
        /// Изменяет секцию объекта учета.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateSectionAsync(int id, NodeSection section)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Core/NodeSections").AddRoute(id), section);
        }

        /// <summary>
        /// Удаляет секцию объекта учета.
        /// </summary>
        public Task DeleteSectionAsync(int id)
        {
            return DeleteJsonAsync(Route("Core/NodeSections").AddRoute(id));
        }

        /// <summary>
        /// Получает секцию объекта учета с помещениями.
        /// </summary>
        public Task<NodeSectionWithInfoResponseParameter> GetSectionWithInfoAsync(int id)
        {
            return GetJsonAsync<NodeSectionWithInfoResponseParameter>(Route("Core/NodeSections").AddRoute(id).AddRoute("Info"));
        }

        /// <summary>
        /// Получает секции объекта учета.
        /// </summary>
        public Task<ICollection<NodeSection>> GetSectionsAsync(int nodeId)
        {
            return GetJsonAsync<ICollection<NodeSection>>(Route("Core/NodeSections/Node").AddRoute(nodeId));
        }
    }
}
