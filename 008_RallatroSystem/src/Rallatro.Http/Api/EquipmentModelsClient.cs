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
    /// Клиент REST API для работы с моделями оборудования.
    /// </summary>
    public class EquipmentModelsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public EquipmentModelsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает модель оборудования.
        /// </summary>
        public Task<SaveEquipmentModelResponseParameters> CreateAsync(Models.EquipmentModel model)
        {
            return PostJsonAsync<SaveEquipmentModelResponseParameters>(Route("Core/EquipmentModels"), model);
        }

        /// <summary>
        /// Изменяет модель оборудования.
        /// </summary>
        public Task<SaveEquipmentModelResponseParameters> UpdateAsync(int id, bool? force, Models.EquipmentModel model)
        {
            return PutJsonAsync<SaveEquipmentModelResponseParameters>(AddOptional(Route("Core/EquipmentModels").AddRoute(id), "force", force), model);
        }

        /// <summary>
        /// Удаляет модель оборудования.
        /// </summary>
        public Task DeleteAsync(int id)
        {
            return DeleteJsonAsync(Route("Core/EquipmentModels").AddRoute(id));
        }

        /// <summary>
        /// Получает модели оборудования.
        /// </summary>
        public Task<ICollection<Models.EquipmentModel>> GetListAsync()
        {
            return GetJsonAsync<ICollection<Models.EquipmentModel>>(Route("Core/EquipmentModels"));
        }
    }
}
