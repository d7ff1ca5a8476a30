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
    /// Клиент REST API для работы с оборудованием.
    /// </summary>
    public class EquipmentClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public EquipmentClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает оборудование (и добавляет его на объект учета, если он задан).
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateEquipmentAsync(int? nodeId, Models.Equipment equipment)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(AddOptional(Route("Core/Equipment"), "nodeId", nodeId), equipment);
        }

        /// <summary>
        /// Изменяет оборудование.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateEquipmentAsync(int id, bool? force, Models.Equipment equipment)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(AddOptional(Route("Core/Equipment").AddRoute(id), "force", force), equipment);
        }

        /// <summary>
        /// Получает оборудование по списку идентификаторов (все, если список пуст).
        /// </summary>
        public Task<GetEquipmentListResponseParameters> GetEquipmentListAsync(IEnumerable<int> ids)
        {
            return GetJsonAsync<GetEquipmentListResponseParameters>(Route("Core/Equipment").AddParameter("id", ids ?? Enumerable.Empty<int>()));
        }

        /// <summary>
        /// Получает коммуникационное оборудование.
        /// </summary>
        public Task<ICollection<EquipmentView>> GetCommEquipmentAsync()
        {
            return GetJsonAsync<ICollection<EquipmentView>>(Route("Core/Equipment/Comm"));
        }

        /// <summary>
        /// Получает оборудование группы объектов учета.
        /// </summary>
        public Task<GetEquipmentListResponseParameters> GetEquipmentListByNodeGroupIdAsync(int nodeGroupId)
        {
            return GetJsonAsync<GetEquipmentListResponseParameters>(Route("Core/Equipment/NodeGroup").AddRoute(nodeGroupId));
        }

        /// <summary>
        /// Получает оборудование объекта учета.
        /// </summary>
        public Task<GetEquipmentListResponseParameters> GetEquipmentListByNodeIdAsync(int nodeId)
        {
            return GetJsonAsync<GetEquipmentListResponseParameters>(Route("Core/Equipment/Node").AddRoute(nodeId));
        }

        /// <summary>
        /// Получает краткие сведения обо всем оборудовании.
        /// </summary>
        public Task<ICollection<EquipmentView>> GetEquipmentViewAsync()
        {
            return GetJsonAsync<ICollection<EquipmentView>>(Route("Core/Equipment/View"));
        }

        /// <summary>
        /// Задает подключения для опроса оборудования объекта учета.
        /// </summary>
        public Task SetNodeConnectionsAsync(int nodeId, bool? force, IEnumerable<PollConnection> connections)
        {
            return PutJsonAsync(AddOptional(Route("Core/Equipment/Node").AddRoute(nodeId).AddRoute("Connections"), "force", force), connections?.ToArray());
        }

        /// <summary>
        /// Получает оборудование с моделью, объектами учета и привязками.
        /// </summary>
        public Task<Interop.Core.Hardware.GetEquipmentResponseParameters> GetEquipmentAsync(int id, bool withBindings, bool showDeleted)
        {
            return GetJsonAsync<Interop.Core.Hardware.GetEquipmentResponseParameters>(Route("Core/Equipment").AddRoute(id).AddParameter("withBindings", withBindings).AddParameter("showDeleted", showDeleted));
        }
    }
}
