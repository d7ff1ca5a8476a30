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
    /// Клиент REST API для работы с точками учета.
    /// </summary>
    public class MeasurePointsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public MeasurePointsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Удаляет точку учета.
        /// </summary>
        public Task DeleteAsync(int id, bool force = false)
        {
            return DeleteJsonAsync(Route("Core/MeasurePoints").AddRoute(id).AddParameter("force", force));
        }

        /// <summary>
        /// Получает точки учета объекта учета.
        /// </summary>
        public Task<GetMeasurePointListResponseParameters> GetMeasurePointsByNodeIdAsync(int nodeId, bool? getEquipment = null, bool? getAttributes = null, bool? getCustomer = null, bool? showDeleted = null, MeasurePointType? type = null)
        {
            return GetJsonAsync<GetMeasurePointListResponseParameters>(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(Route("Core/MeasurePoints/Node").AddRoute(nodeId), "getEquipment", getEquipment), "getAttributes", getAttributes), "getCustomer", getCustomer), "showDeleted", showDeleted), "type", type));
        }

        /// <summary>
        /// Получает точки учета, опрашиваемые через подключение.
        /// </summary>
        public Task<GetMeasurePointListResponseParameters> GetMeasurePointsByPollConnectionIdAsync(int pollConnectionId)
        {
            return GetJsonAsync<GetMeasurePointListResponseParameters>(Route("Core/MeasurePoints/PollConnection").AddRoute(pollConnectionId));
        }

        /// <summary>
        /// Получает точки учета помещения.
        /// </summary>
        public Task<GetMeasurePointListResponseParameters> GetMeasurePointsByRoomIdAsync(int roomId)
        {
            return GetJsonAsync<GetMeasurePointListResponseParameters>(Route("Core/MeasurePoints/Room").AddRoute(roomId));
        }

        /// <summary>
        /// Получает точки учета, связанные с оборудованием (все связи, если оборудование не задано).
        /// </summary>
        public Task<GetEquipmentRelatedMeasurePointsResponseParameters> GetEquipmentRelatedMeasurePointsAsync(int? equipmentId)
        {
            return GetJsonAsync<GetEquipmentRelatedMeasurePointsResponseParameters>(AddOptional(Route("Core/MeasurePoints/Equipment"), "equipmentId", equipmentId));
        }

        /// <summary>
        /// Получает точки учета по списку идентификаторов (все, если список пуст) или группы объектов учета.
        /// </summary>
        public Task<GetMeasurePointListResponseParameters> PutGetMeasurePointsAsync(bool? withEquipment = null, bool? withAttributes = null, bool? withCustomer = null, bool? withLastInterval = null, MeasurePointType? type = null, int? nodeGroupId = null, IEnumerable<int> id = null)
        {
            return PutJsonAsync<GetMeasurePointListResponseParameters>(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(Route("Core/MeasurePoints"), "withEquipment", withEquipment), "withAttributes", withAttributes), "withCustomer", withCustomer), "withLastInterval", withLastInterval), "type", type), "nodeGroupId", nodeGroupId), (id ?? Enumerable.Empty<int>()).ToArray());
        }
    }
}
