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
    /// Клиент REST API для работы с датчиками точек учета.
    /// </summary>
    public class MeasurePointSensorsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public MeasurePointSensorsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Задает датчики точки учета.
        /// </summary>
        public Task SetMeasurePointSensorsAsync(int measurePointId, EditMeasurePointSensorsRequestParameters request)
        {
            return PutJsonAsync(Route("Core/MeasurePoints").AddRoute(measurePointId).AddRoute("Sensors"), request);
        }
    }
}
