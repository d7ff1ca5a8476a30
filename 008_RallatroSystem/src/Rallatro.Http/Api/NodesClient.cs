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
    }
}
