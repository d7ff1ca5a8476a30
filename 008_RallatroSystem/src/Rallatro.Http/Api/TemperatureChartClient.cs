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
    /// Клиент REST API для работы с температурным графиком.
    /// </summary>
    public class TemperatureChartClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public TemperatureChartClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает температурный график точки учета.
        /// </summary>
        public Task<TemperatureChartResponseParameters> GetTemperatureChartForMeasurePointAsync(int measurePointId, DeviceDataType dataType, DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<TemperatureChartResponseParameters>(Route("Analysis/TemperatureChart/MeasurePoint").AddRoute(measurePointId).AddRoute(dataType).AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Получает температурный график объекта учета.
        /// </summary>
        public Task<TemperatureChartResponseParameters> GetTemperatureChartForNodeAsync(int nodeId, DeviceDataType dataType, DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<TemperatureChartResponseParameters>(Route("Analysis/TemperatureChart/Node").AddRoute(nodeId).AddRoute(dataType).AddDateInterval(startDate, endDate));
        }
    }
}
