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
    /// Клиент REST API для работы с командами сервиса опроса.
    /// </summary>
    public class ServiceCommandsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public ServiceCommandsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Авторизует сервис опроса на сервере.
        /// </summary>
        public Task<ResponseParameters> AuthorizeAsync()
        {
            return PostJsonAsync<ResponseParameters>(Route("Poll/ServiceCommands/Authorize"), null);
        }

        /// <summary>
        /// Сообщает серверу о подключении или отключении устройства.
        /// </summary>
        public Task<DeviceOnlineChangedResponseParameters> SetOnlineAsync(DeviceOnlineChangedRequestParameters request)
        {
            return PostJsonAsync<DeviceOnlineChangedResponseParameters>(Route("Poll/ServiceCommands/Online"), request);
        }

        /// <summary>
        /// Обновляет параметры подключенного устройства.
        /// </summary>
        public Task SetOnlineParametersAsync(Guid gprsClientId, DeviceOnlineRequestParameters request)
        {
            return PutJsonAsync(Route("Poll/ServiceCommands/Online").AddRoute(gprsClientId), request);
        }
    }
}
