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
    /// Клиент REST API для работы с ошибками приборов точек учета.
    /// </summary>
    public class MeasurePointDeviceErrorsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public MeasurePointDeviceErrorsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает ошибки прибора точки учета за период.
        /// </summary>
        public Task<MeasurePointDeviceErrorsResponseParameters> GetMeasurePointErrorsAsync(int measurePointId, DateTime startDate, DateTime endDate, IEnumerable<DeviceDataType> dataTypes)
        {
            return GetJsonAsync<MeasurePointDeviceErrorsResponseParameters>(Route("Data/MeasurePoints").AddRoute(measurePointId).AddRoute("DeviceErrors").AddDateInterval(startDate, endDate).AddParameter("dataType", dataTypes ?? Enumerable.Empty<DeviceDataType>()));
        }
    }
}
