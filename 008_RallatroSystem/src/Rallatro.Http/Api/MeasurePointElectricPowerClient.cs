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
    /// Клиент REST API для работы с мощностью точек учета.
    /// </summary>
    public class MeasurePointElectricPowerClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public MeasurePointElectricPowerClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает мощность точки учета за период.
        /// </summary>
        public Task<ICollection<ElectricPowerRecordObject>> GetElectricPowerAsync(int measurePointId, DateTime startDate, DateTime endDate, ElectricDataKind dataKind, ElectricPowerAveraging averaging)
        {
            return GetJsonAsync<ICollection<ElectricPowerRecordObject>>(Route("Data/MeasurePointElectricPower").AddRoute(measurePointId).AddDateInterval(startDate, endDate).AddParameter("dataKind", dataKind).AddParameter("averaging", averaging));
        }
    }
}
