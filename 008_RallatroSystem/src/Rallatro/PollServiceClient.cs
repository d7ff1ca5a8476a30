using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Poll;
using Rallatro.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Rallatro
{
    /// <summary>
    /// Предоставляет доступ к функциональности сервера опроса.
    /// </summary>
    public class PollServiceClient : IPollServiceClient
    {
        private readonly RallatroServer _server;
        /// <summary>
        /// This is filled only by GetMyPollPorts. Until that has run once, GetModemByModel throws
        /// InvalidOperationException.
        /// </summary>
        private ModemTypeCollection _modemTypes;

        private RestClient Rest => _server.RestClient;
        private ServiceCommandsClient CreateClient() => new ServiceCommandsClient(_server.RestClient);
        /// <summary>
        /// The offset counts whole hours. For example, 5 becomes 05:00:00, so zones with minute
        /// offsets cannot be represented.
        /// </summary>
        private TimeSpan TimeZoneOffset => new TimeSpan(_server.TimeZones.Local.Offset, 0, 0);
        private TimeSpan TimeDifference => _server.TimeDifference;
        /// <summary>
        /// Возвращает флаг, определяющий, подключен ли клиент к серверу.
        /// </summary>
        public bool IsConnected => _server.IsConnected;

        /// <summary>
        /// Возвращает лицензию на использование системы Rallatro.
        /// </summary>
        public License License => _server.License;

        /// <summary>
        /// Получает информацию о версии сервера.
        /// </summary>
        public VersionInformation ServerVersion => _server.Version;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PollServiceClient"/>.
        /// </summary>
        public PollServiceClient(RallatroServer server)
        {
            _server = server ?? throw new ArgumentNullException(nameof(server));
        }

        /// <summary>
        /// Отправка запроса на подключиние и авторизацию клиента к серверу опроса.
        /// </summary>
        public Task<ResponseParameters> Authorize()
        {
            return new ServiceCommandsClient(_server.RestClient).AuthorizeAsync();
        }

        /// <summary>
        /// Запрашивает порты для технологий опроса по токену.
        /// </summary>
        public async Task<GetMyPollPortInfoResponseParameters> GetMyPollPorts(string token, int? portId)
        {
            // The modem types are reloaded on every call, before the port request. GetModemByModel
            // therefore sees the list as of the last port query.
            _modemTypes = await _server.Equipment.GetModemTypesAsync();
            var request = new GetMyPollPortInfoRequestParameters()
            {
                PortId = portId,
                Token = token
            };

            return await CreateClient().GetMyPollPortsAsync(request);
        }

        /// <summary>
        /// Активирует указанный порт для опроса.
        /// </summary>
        public Task ActivatePollPort(int portId)
        {
            return CreateClient()
                .ActivatePollPortAsync(portId);
        }

        /// <summary>
        /// Отключает указанный порт от опроса.
        /// </summary>
        public Task DeactivatePollPort(int portId)
        {
            return CreateClient()
                .DeactivatePollPortAsync(portId);
        }

        /// <summary>
        /// Логирует сообщения сессии опроса.
        /// </summary>
        public Task LogPollMessages(Models.PollSessionLogMessage[] messages)
        {
            var route = ApiRouteBuilder.CreateDefault("Poll/ServiceCommands/PollMessages");

            return Rest.PostAsync(route.ToString(), messages);
        }


        /// <summary>
        /// Отправляет на сервер опроса событие полученное от технологии опроса
        /// </summary>
        /// <param name="args">Данные события.</param>
        public Task RaisePollEvent(PollEventArgs args)
        {
            var route = ApiRouteBuilder.CreateDefault("Poll/ServiceCommands/Events");

            // Several route segments differ from the enum names, for example PollPortCreateError
            // becomes CreatePollPortError and DeviceBatteryLevel becomes BatteryLevel, so they
            // cannot be derived from the enum text. A code without a case adds no segment and
            // posts to the bare Events route.
            switch (args.EventCode)
            {
                case PollEventCode.PollDeviceResult:
                    route.AddRoute("PollDeviceResult");
                    break;

                case PollEventCode.ElectricLoadState:
                    route.AddRoute("ElectricLoadState");
                    break;

                case PollEventCode.ArchiveError:
                    route.AddRoute("ArchiveError");
                    break;

                case PollEventCode.DeviceVersion:
                    route.AddRoute("DeviceVersion");
                    break;

                case PollEventCode.UnsupportedDevice:
                    route.AddRoute("UnsupportedDevice");
                    break;

                case PollEventCode.GprsIdentifyError:
                    route.AddRoute("GprsIdentifyError");
                    break;

                case PollEventCode.PollPortCreateError:
                    route.AddRoute("CreatePollPortError");
                    break;

                case PollEventCode.TimeCorrection:
                    route.AddRoute("TimeCorrection");
                    break;

                case PollEventCode.TransformationRatio:
                    route.AddRoute("TransformationRatio");
                    break;

                case PollEventCode.DeviceDateTimeInfo:
                    route.AddRoute("DeviceDateTime");
                    break;

                case PollEventCode.DeviceBatteryLevel:
                    route.AddRoute("BatteryLevel");
                    break;

                case PollEventCode.DeviceDryContactStatusInfo:
                    route.AddRoute("DryContactState");
                    break;

                case PollEventCode.ModemCommand:
                    route.AddRoute("ModemCommand");
                    break;
            }

            return Rest.PostAsync(route.ToString(), args);
        }

        /// <summary>
        /// Cохраняет измеренные текущие значения.
        /// </summary>
        /// <param name="pollSessionId">Уникальный идентификатор сессии опроса,к которой привязаны данные.</param>
        /// <param name="request">Данные, которые необходимо сохранить.</param>
        public async Task SaveCurrentData(int pollSessionId, SaveCurrentsRequestParameters request)
        {
            try
            {
                await CreateClient().SaveCurrentsAsync(pollSessionId, request);
            }
            catch (Exception e)
            {
                // The wrapper keeps only the joined messages. The original exception type, such as
                // NoConnectionException, and its stack are not passed on as an inner exception.
                throw new RallatroException($"Ошибка сохранения текущих данных. {e.JoinMessages(" ")}");
            }
        }

        /// <summary>
        /// Сохраняет данные, полученные от IoT устройства.
        /// </summary>
        /// <param name="request">Данные, которые необходимо сохранить.</param>
        /// <returns>Возвращает ID новой созданной сессии опроса при создании нового подключения из данных от IoT устройства.</returns>
        public async Task<int> SaveIotData(SaveIotDataRequestParams request)
        {
            try
            {
                return await CreateClient().SaveIotDataAsync(request);
            }
            catch (Exception e)
            {
                throw new RallatroException($"Ошибка сохранения данных от IoT устройства. {e.JoinMessages(" ")}");
            }
        }

        /// <summary>
        /// Закрывает сессию опроса.
        /// </summary>
        /// <param name="pollSessionId">Уникальный идентификатор сессии опроса.</param>
        /// <param name="request">Запрос с перечнем прилагаемых архивных событий.</param>
        public async Task ClosePollSession(int pollSessionId, ClosePollSessionRequestParameters request)
        {
            var route = ApiRouteBuilder.CreateDefault($"Poll/ServiceCommands/PollSessions/{pollSessionId}/Close");
            var httpRequest = new HttpRequestMessage(HttpMethod.Post, route.ToString());

            var strContent = JsonConvert.SerializeObject(request);
            var content = Encoding.UTF8.GetBytes(strContent);

            // The threshold counts UTF-8 bytes, not string characters. A body of 25,000,000 bytes
            // or more is gzip-compressed, and a smaller one is sent as is.
            if (content.Length >= 25000000)
            {
                using (MemoryStream inputStream = new MemoryStream(content))
                using (MemoryStream outputStream = new MemoryStream())
                {
                    // The GZipStream must be disposed before ToArray so that it flushes its final
                    // block. Reading outputStream inside this block would give truncated data.
                    // ToArray still works after the gzip stream has closed outputStream.
                    using (GZipStream zipStream = new GZipStream(outputStream, CompressionMode.Compress))
                    {
                        inputStream.CopyTo(zipStream);
                    }

                    httpRequest.Content = new ByteArrayContent(outputStream.ToArray());
                    httpRequest.Content.Headers.Add("Content-Encoding", "gzip");
                }
            }
            else
            {
                httpRequest.Content = new ByteArrayContent(content);
            }

            // This header is added after either branch, so both plain and compressed bodies
            // declare JSON. Only the compressed body also carries Content-Encoding.
            httpRequest.Content.Headers.Add("Content-Type", "application/json");
            // The request is sent through SendAsync so the body and headers built above go out
            // unchanged. CancellationToken.None means this call cannot be cancelled from here.
            await _server.RestClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead, CancellationToken.None);
        }

        /// <summary>
        /// Возвращает модель модема по его сущности.
        /// </summary>
        /// <param name="modemModel">Сущность модема.</param>
        public IModemType GetModemByModel(ModemModel modemModel)
        {
            if (_modemTypes == null)
            {
                throw new InvalidOperationException("Modem type list is not initialized.");
            }

            // Returns null when no loaded type matches the model.
            return _modemTypes.FirstOrDefault(x => x.Model == modemModel);
        }

        /// <summary>
        /// Сохраняет тег на устройстве.
        /// </summary>
        public async Task SetDeviceTag(int equipmentId, byte[] tag)
        {
            try
            {
                var route = ApiRouteBuilder.CreateDefault($"Poll/ServiceCommands/Equipment/{equipmentId}/tag");
                await Rest.PostAsync(route.ToString(), new SetTagRequestParameters()
                {
                    Tag = tag
                });
            }
            catch (Exception e)
            {
                throw new RallatroException($"Ошибка сохранения текущих данных. {e.JoinMessages(" ")}");
            }
        }

        /// <summary>
        /// Нотификация сервера о подключении устройства в режиме Прямого запроса
        /// </summary>
        /// <param name="deviceId">Идентификатор устройства в Лерс</param>
        /// <param name="pollSessionId">Идентификатор сессии опроса</param>
        /// <param name="isConnected">Признак установки подключения</param>
        public async Task NotifyDeviceConnected(int deviceId, int pollSessionId, bool isConnected)
        {
            // isConnected goes into the path through bool.ToString(), so the last segment is True
            // or False.
            var route = ApiRouteBuilder.CreateDefault($"Poll/ServiceCommands/RemoteConsole/DeviceConnected/{deviceId}/{pollSessionId}/{isConnected}");
            try
            {
                // The request has no body; all data travels in the route.
                await Rest.PostAsync(route.ToString(), (object)null);
            }
            catch (Exception e)
            {
                throw new RallatroException($"Ошибка Рассылки уведомления о подключении устройства. {e.JoinMessages(" ")}");
            }
        }

        /// <summary>
        /// Нотификация сервера об ответе от устройства в режиме Прямого запроса
        /// </summary>
        /// <param name="responseData">Объект с параметрами ответа устройства</param>
        public async Task NotifyGetDeviceResponse(DirectRequestResponseParameters responseData)
        {
            var route = ApiRouteBuilder.CreateDefault($"Poll/ServiceCommands/RemoteConsole/GetDeviceResponse");

            try
            {
                await Rest.PostAsync(route.ToString(), responseData);
            }
            catch (Exception e)
            {
                throw new RallatroException($"Ошибка рассылки уведомления об ответе устройства. {e.JoinMessages(" ")}");
            }
        }

        /// <inheritdoc/>
        public async Task<DeviceOnlineChangedResponseParameters> SetDeviceOnline(
            DeviceOnlineChangedRequestParameters param)
        {
            return await new ServiceCommandsClient(Rest).SetOnlineAsync(param);
        }

        /// <inheritdoc/>
        public async Task UpdateDeviceOnline(Guid gprsClientId, DeviceOnlineRequestParameters param)
        {
            await new ServiceCommandsClient(Rest).SetOnlineParametersAsync(gprsClientId, param);
        }

        /// <summary>
        /// Отключает текущий сервер опроса от Rallatro.Server.
        /// </summary>
        /// <param name="timeout">Таймаут в миллисекундах.</param>
        public Task DisconnectAsync(int timeout)
        {
            return _server.DisconnectAsync(timeout, false);
        }

        /// <summary>
        /// Возвращает текущее серверное время.
        /// Серверное время вычисляется с учетом смещения, определенного администратором.
        /// </summary>
        public DateTime ServerNow
        {
            get
            {
                // Example: the local zone offset is 5 and the difference is 00:10. A machine time
                // of 12:00 at +03:00 becomes 14:00 at +05:00, then 14:10.
                var dateTimeOffset = DateTimeOffset.Now;
                dateTimeOffset = dateTimeOffset.ToOffset(TimeZoneOffset);
                dateTimeOffset = dateTimeOffset.Add(TimeDifference);
                // DateTimeOffset.DateTime drops the offset, so the result has Kind Unspecified.
                return dateTimeOffset.DateTime;
            }
        }
    }
}
