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
    /// Клиент REST API для работы с объектами учета.
    /// </summary>
    public class NodesClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public NodesClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает объект учета.
        /// </summary>
        public Task<SaveNodeResponseParameters> CreateAsync(EditNodeRequestParameters request)
        {
            return PostJsonAsync<SaveNodeResponseParameters>(Route("Core/Nodes"), request);
        }

        /// <summary>
        /// Изменяет объект учета.
        /// </summary>
        public Task<SaveNodeResponseParameters> UpdateAsync(int id, bool force, EditNodeRequestParameters request)
        {
            return PutJsonAsync<SaveNodeResponseParameters>(Route("Core/Nodes").AddRoute(id).AddParameter("force", force), request);
        }

        /// <summary>
        /// Изменяет оборудование объекта учета.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateEquipmentAsync(int id, bool? force, EditNodeEquipmentRequest request)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(AddOptional(Route("Core/Nodes").AddRoute(id).AddRoute("Equipment"), "force", force), request);
        }

        /// <summary>
        /// Изменяет ответственное лицо объекта учета.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateResponsiblePersonAsync(int id, string responsibleName, string responsiblePhone)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Core/Nodes").AddRoute(id).AddRoute("ResponsiblePerson"), new { ResponsibleName = responsibleName, ResponsiblePhone = responsiblePhone });
        }

        /// <summary>
        /// Переключает отопительный сезон объекта учета с заданной даты.
        /// </summary>
        public Task SetHeatSeasonAsync(int id, NodeSeason season)
        {
            return PostJsonAsync(Route("Core/Nodes").AddRoute(id).AddRoute("Seasons"), season);
        }

        /// <summary>
        /// Получает объекты учета по списку идентификаторов (все, если список пуст) или группы объектов учета.
        /// </summary>
        public Task<GetNodeListResponseParameters> PutGetNodesAsync(bool? withSystem = null, bool? withServicemen = null, bool? withServiceCompanies = null, bool? withSignaling = null, bool? withCustomer = null, bool? withSuppliers = null, bool? withAttributes = null, int? nodeGroupId = null, IEnumerable<int> id = null)
        {
            return PutJsonAsync<GetNodeListResponseParameters>(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(Route("Core/Nodes/List"), "withSystem", withSystem), "withServicemen", withServicemen), "withServiceCompanies", withServiceCompanies), "withSignaling", withSignaling), "withCustomer", withCustomer), "withSuppliers", withSuppliers), "withAttributes", withAttributes), "nodeGroupId", nodeGroupId), (id ?? Enumerable.Empty<int>()).ToArray());
        }

        /// <summary>
        /// Получает объект учета по идентификатору.
        /// </summary>
        public Task<GetNodeResponse> GetNodeByIdAsync(int id, bool? withSystem = null, bool? withCustomer = null, bool? withSerivceman = null, bool? withServiceCompany = null, bool? withNodeGroups = null, bool? withBalanceFormulae = null, bool? withDiagSettings = null, bool? withReports = null, bool? withSuppliers = null, bool? withRooms = null, bool? withSignaling = null, bool? withContractTemperature = null, bool? withAttributes = null, bool? withEquipment = null, bool? withConnectionPolls = null, bool? withPowerSources = null)
        {
            return GetJsonAsync<GetNodeResponse>(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(Route("Core/Nodes").AddRoute(id), "withSystem", withSystem), "withCustomer", withCustomer), "withSerivceman", withSerivceman), "withServiceCompany", withServiceCompany), "withNodeGroups", withNodeGroups), "withBalanceFormulae", withBalanceFormulae), "withDiagSettings", withDiagSettings), "withReports", withReports), "withSuppliers", withSuppliers), "withRooms", withRooms), "withSignaling", withSignaling), "withContractTemperature", withContractTemperature), "withAttributes", withAttributes), "withEquipment", withEquipment), "withConnectionPolls", withConnectionPolls), "withPowerSources", withPowerSources));
        }

        /// <summary>
        /// Получает объект учета по номеру.
        /// </summary>
        public Task<GetNodeResponse> GetNodeByNumberAsync(int number, bool? withSystem = null, bool? withCustomer = null, bool? withSerivceman = null, bool? withServiceCompany = null, bool? withNodeGroups = null, bool? withBalanceFormulae = null, bool? withDiagSettings = null, bool? withReports = null, bool? withSuppliers = null, bool? withRooms = null, bool? withSignaling = null, bool? withContractTemperature = null, bool? withAttributes = null, bool? withEquipment = null, bool? withConnectionPolls = null, bool? withPowerSources = null)
        {
            return GetJsonAsync<GetNodeResponse>(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(AddOptional(Route("Core/Nodes/Number").AddRoute(number), "withSystem", withSystem), "withCustomer", withCustomer), "withSerivceman", withSerivceman), "withServiceCompany", withServiceCompany), "withNodeGroups", withNodeGroups), "withBalanceFormulae", withBalanceFormulae), "withDiagSettings", withDiagSettings), "withReports", withReports), "withSuppliers", withSuppliers), "withRooms", withRooms), "withSignaling", withSignaling), "withContractTemperature", withContractTemperature), "withAttributes", withAttributes), "withEquipment", withEquipment), "withConnectionPolls", withConnectionPolls), "withPowerSources", withPowerSources));
        }
    }
}
