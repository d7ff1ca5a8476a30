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
    /// Клиент REST API для работы с состоянием данных.
    /// </summary>
    public class DataStatusClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public DataStatusClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает состояние данных точки учета за период.
        /// </summary>
        public Task<GetDataStatusByMeasurePointResponseParameters> GetByMeasurePointAsync(int measurePointId, DateTime startDate, DateTime endDate, DeviceDataType dataTypes)
        {
            return GetJsonAsync<GetDataStatusByMeasurePointResponseParameters>(Route("Data/DataStatus/MeasurePoint").AddRoute(measurePointId).AddDateInterval(startDate, endDate).AddParameter("dataTypes", dataTypes));
        }

        /// <summary>
        /// Получает состояние данных точек учета дома за период.
        /// </summary>
        public Task<GetDataStatusResponseParameters> GetHouseDataStatusAsync(int houseId, DeviceDataType dataType, DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<GetDataStatusResponseParameters>(Route("Data/DataStatus/House").AddRoute(houseId).AddRoute(dataType).AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Получает состояние данных всех точек учета за период.
        /// </summary>
        public Task<GetDataStatusResponseParameters> GetDataStatusAsync(DeviceDataType dataType, DateTime startDate, DateTime endDate, int? nodeGroupId)
        {
            return GetJsonAsync<GetDataStatusResponseParameters>(AddOptional(Route("Data/DataStatus").AddRoute(dataType).AddDateInterval(startDate, endDate), "nodeGroupId", nodeGroupId));
        }
    }
}
