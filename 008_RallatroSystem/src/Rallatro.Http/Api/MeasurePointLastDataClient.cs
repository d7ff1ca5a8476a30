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
    /// Клиент REST API для работы с последними данными точек учета.
    /// </summary>
    public class MeasurePointLastDataClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public MeasurePointLastDataClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает последние данные точки учета.
        /// </summary>
        public Task<GetLastDataResponse> GetLastDataByIdAsync(int measurePointId, ElectricDataKind? electricDataKind = null)
        {
            return GetJsonAsync<GetLastDataResponse>(AddOptional(Route("Data/LastData/MeasurePoint").AddRoute(measurePointId), "electricDataKind", electricDataKind));
        }

        /// <summary>
        /// Получает сведения о наличии данных потребления точки учета.
        /// </summary>
        public Task<MeasurePointConsumptionDataInfo> GetLastConsumptionInfoAsync(int measurePointId)
        {
            return GetJsonAsync<MeasurePointConsumptionDataInfo>(Route("Data/LastData/MeasurePoint").AddRoute(measurePointId).AddRoute("Info"));
        }

        /// <summary>
        /// Получает последние данные точек учета (всех, если список не задан).
        /// </summary>
        public Task<GetLastDataResponse> GetLastDataAsync(IEnumerable<int> measurePointIds = null, bool? showDeleted = null)
        {
            return GetJsonAsync<GetLastDataResponse>(AddOptional(Route("Data/LastData").AddParameter("id", measurePointIds ?? Enumerable.Empty<int>()), "showDeleted", showDeleted));
        }

        /// <summary>
        /// Получает последние данные точек учета дома.
        /// </summary>
        public Task<GetLastDataResponse> GetLastDataByHouseAsync(int houseId, bool? showDeleted = null)
        {
            return GetJsonAsync<GetLastDataResponse>(AddOptional(Route("Data/LastData/House").AddRoute(houseId), "showDeleted", showDeleted));
        }
    }
}
