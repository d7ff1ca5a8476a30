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

        /// <summary>
        /// Сохраняет текущие данные, полученные в сеансе опроса.
        /// </summary>
        public Task SaveCurrentsAsync(int pollSessionId, SaveCurrentsRequestParameters request)
        {
            return PostJsonAsync(Route("Poll/ServiceCommands/PollSessions").AddRoute(pollSessionId).AddRoute("Currents"), request);
        }

        /// <summary>
        /// Сохраняет данные IoT-устройства; возвращает идентификатор сеанса опроса.
        /// </summary>
        public Task<int> SaveIotDataAsync(SaveIotDataRequestParams request)
        {
            return PostJsonAsync<int>(Route("Poll/ServiceCommands/IotData"), request);
        }

        /// <summary>
        /// Получает порты опроса сервиса опроса по маркеру.
        /// </summary>
        public Task<GetMyPollPortInfoResponseParameters> GetMyPollPortsAsync(GetMyPollPortInfoRequestParameters request)
        {
            return PostJsonAsync<GetMyPollPortInfoResponseParameters>(Route("Poll/ServiceCommands/MyPollPorts"), request);
        }

        /// <summary>
        /// Активирует порт опроса.
        /// </summary>
        public Task ActivatePollPortAsync(int portId)
        {
            return PostJsonAsync(Route("Poll/ServiceCommands/PollPorts").AddRoute(portId).AddRoute("Activate"), null);
        }

        /// <summary>
        /// Отключает порт от опроса.
        /// </summary>
        public Task DeactivatePollPortAsync(int portId)
        {
            return PostJsonAsync(Route("Poll/ServiceCommands/PollPorts").AddRoute(portId).AddRoute("Deactivate"), null);
        }
    }
}
