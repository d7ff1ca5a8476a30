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
    /// Клиент REST API для работы с GPRS-модемами.
    /// </summary>
    public class GprsModemsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public GprsModemsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает список GPRS-модемов.
        /// </summary>
        public Task<ICollection<GetControllerResponseParameters>> GetListAsync()
        {
            return GetJsonAsync<ICollection<GetControllerResponseParameters>>(Route("Core/GprsModems"));
        }

        /// <summary>
        /// Получает сеансы связи GPRS-модема за период.
        /// </summary>
        public Task<ICollection<Models.GprsModemSession>> ProcessRequestGetGprsControllerSessionsAsync(int equipmentId, DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<Models.GprsModemSession>>(Route("Core/GprsModems").AddRoute(equipmentId).AddRoute("Sessions").AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Разрывает соединение с GPRS-модемом.
        /// </summary>
        public Task DisconnectModemAsync(int equipmentId)
        {
            return PostJsonAsync(Route("Core/GprsModems").AddRoute(equipmentId).AddRoute("Disconnect"), null);
        }

        /// <summary>
        /// Вызывает GPRS-модем на связь.
        /// </summary>
        public Task CallModemAsync(int equipmentId)
        {
            return PostJsonAsync(Route("Core/GprsModems").AddRoute(equipmentId).AddRoute("Call"), null);
        }
    }
}
