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
    /// Клиент REST API для работы с договорным потреблением.
    /// </summary>
    public class ContractConsumptionClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public ContractConsumptionClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает договорное потребление и лимиты объекта учета.
        /// </summary>
        public Task<NodeContractConsumptionContainer> GetNodeContractAsync(int nodeId)
        {
            return GetJsonAsync<NodeContractConsumptionContainer>(Route("Core/ContractConsumption/Node").AddRoute(nodeId));
        }

        /// <summary>
        /// Задает договорное потребление и лимиты объекта учета.
        /// </summary>
        public Task SetNodeContractAsync(int nodeId, NodeContractConsumptionContainer contract)
        {
            return PutJsonAsync(Route("Core/ContractConsumption/Node").AddRoute(nodeId), contract);
        }

        /// <summary>
        /// Получает договорное потребление и лимиты точки учета.
        /// </summary>
        public Task<ContractConsumptionContainer> GetMeasuerPointContractAsync(int measurePointId)
        {
            return GetJsonAsync<ContractConsumptionContainer>(Route("Core/ContractConsumption/MeasurePoint").AddRoute(measurePointId));
        }

        /// <summary>
        /// Задает договорное потребление и лимиты точки учета.
        /// </summary>
        public Task SetMeasurePointContractAsync(int measurePointId, ContractConsumptionContainer contract)
        {
            return PutJsonAsync(Route("Core/ContractConsumption/MeasurePoint").AddRoute(measurePointId), contract);
        }

        /// <summary>
        /// Сравнивает потребление точки учета с договорным за период.
        /// </summary>
        public Task<ICollection<Models.Analysis.ContractAnalysisDataObject>> AnalyseMeasurePointContractAsync(int measurePointId, DeviceDataType dataType, DateTime startDate, DateTime endDate, bool includeSummer)
        {
            return GetJsonAsync<ICollection<Models.Analysis.ContractAnalysisDataObject>>(Route("Core/ContractConsumption/MeasurePoint").AddRoute(measurePointId).AddRoute("Analysis").AddRoute(dataType).AddDateInterval(startDate, endDate).AddParameter("includeSummer", includeSummer));
        }

        /// <summary>
        /// Сравнивает потребление объекта учета с договорным за период.
        /// </summary>
        public Task<NodeContractAnalysisDataObject> GetNodeContractAnalyseAsync(int nodeId, DeviceDataType dataType, DateTime startDate, DateTime endDate, bool includeSummer)
        {
            return GetJsonAsync<NodeContractAnalysisDataObject>(Route("Core/ContractConsumption/Node").AddRoute(nodeId).AddRoute("Analysis").AddRoute(dataType).AddDateInterval(startDate, endDate).AddParameter("includeSummer", includeSummer));
        }
    }
}
