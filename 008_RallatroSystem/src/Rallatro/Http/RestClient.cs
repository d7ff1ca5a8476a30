using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Interop.Login;
using Rallatro.Networking;
using Rallatro.Networking.Proxy;
using Rallatro.Properties;
using Rallatro.Utils;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Rallatro.Http
{
    /// <summary>
    /// Wraps one HttpClient and turns every non-success response into a typed exception; once
    /// disposed, every request throws NoConnectionException.
    /// </summary>
    public class RestClient : RestClientBase
    {
        /// <summary>
        /// Событие возникает, когда срывается попытка запроса с истекшим текущим JWT токеном.
        /// </summary>
        /// <remarks>
        /// Для восстановления подключения нужно передать новый токен в <see cref="SetToken(string)"/> и повторить запрос, который привел к срыву.
        /// </remarks>
        public event EventHandler<RallatroServerException> InvalidTokenExceptionHandled;

        private bool _acceptCompressed;
        /// <summary>
        /// Показывает, принимать ли от сервера сжатый ответ. Рекомендуется к использованию при медленном подключении к серверу.
        /// </summary>
        public bool AcceptCompressed
        {
            get { return _acceptCompressed; }
            set
            {
                _acceptCompressed = value;
                if (_acceptCompressed)
                {
                    // Only asks the server to compress; decompressing the reply is left to the
                    // handler's AutomaticDecompression where a constructor here sets it.
                    _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                }
            }
        }

        private readonly HttpClientHandler _handler;

        /// <summary>
        /// Cast from its number and checked alongside the named codes in ResultToException.
        /// </summary>
        private const HttpStatusCode StatusCode_UnprocessableEntity = (HttpStatusCode)422;

        private readonly HttpClient _client;

        /// <summary>
        /// Получает или задает базовый адрес URI интернет-ресурса, отправляющего запрос.
        /// </summary>
        /// <returns>
        /// Адрес URI типа <see cref="System.Uri"/>. Значение по умолчанию не указано.
        /// </returns>
        public Uri BaseAddress
        {
            get { return _client.BaseAddress; }
            set { _client.BaseAddress = value; }
        }

        /// <summary>
        /// Получает или задает значение времени ожидания, прежде чем запрос будет прерван.
        /// </summary>
        /// <returns>
        /// Значение таймаута запроса. Значение по умолчанию — 100 секунд.
        /// </returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException">Чтобы применить новое значение, необходимо сначала отменить все отправленные запросы.</exception>
        public TimeSpan Timeout
        {
            get { return _client.Timeout; }
            set { _client.Timeout = value; }
        }

        /// <summary>
        /// Базовый HTTP-клиент.
        /// </summary>
        /// <remarks>
        /// Использование данного HTTP-клиента может привести к неудачному запросу к серверу, если таймаут по умолчанию, равный 100 секунд, окажется недостаточным.
        /// </remarks>
        public HttpClient Http => _client;

        /// <summary>
        /// Версия клиента, передаваемая серверу в заголовке запросов.
        /// </summary>
        public Version Version
        {
            get { return _version; }
            set
            {
                _version = value;
                // Removing first keeps a single header value when Version is set more than once;
                // null leaves the header absent.
                _client.DefaultRequestHeaders.Remove("X-Rallatro-Client-Version");
                if (value != null)
                {
                    _client.DefaultRequestHeaders.Add("X-Rallatro-Client-Version", value.ToString());
                }
            }
        }

        readonly WebProxy _webProxy;
        string _token;
        bool _isDisposed;
        Version _version;

        /// <summary>
        /// Used only by CreateCopy: the copy shares the handler and never disposes it.
        /// </summary>
        private RestClient(HttpClientHandler handler, bool disposeHandler)
        {
            _handler = handler;
            _client = new HttpClient(_handler, disposeHandler);
        }

        /// <summary>
        /// Создание нового экземпляра класса RestClient.
        /// </summary>
        public RestClient()
        {
            // This client owns its handler, so disposing the client also disposes the handler.
            _handler = new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip,
            };
            _client = new HttpClient(_handler);
        }

        /// <summary>
        /// Создание нового экземпляра класса RestClient.
        /// </summary>
        /// <param name="handlerFactory">Фабрика для создания <see cref="HttpClientHandler"/>.</param>
        public RestClient(Func<HttpClientHandler> handlerFactory)
        {
            // The handler from the factory is not disposed with this client; whoever made it keeps
            // that duty.
            _handler = handlerFactory();
            _client = new HttpClient(_handler, false);
        }

        /// <summary>
        /// Создание нового экземпляра класса RestClient.
        /// </summary>
        /// <param name="webProxy">Прокси-сервер, используемый для работы с Интернет-соединением.</param>
        /// <param name="useDefaultCredentials">Показывает, использовать ли учетные данные текущей учетной записи Windows для аутентификации на прокси-сервере.</param>
        public RestClient(IWebProxy webProxy, bool useDefaultCredentials = false)
        {
            // Proxy use follows whether a proxy was given; useDefaultCredentials sends the current
            // Windows account to the server.
            _handler = new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip,
                Proxy = webProxy,
                UseProxy = webProxy != null,
                UseDefaultCredentials = useDefaultCredentials
            };

            _client = new HttpClient(_handler);
        }

        /// <summary>
        /// Создание нового экземпляра класса RestClient.
        /// </summary>
        /// <param name="proxy">Параметры прокси-сервера, используемого для работы с Интернет-соединением.</param>
        /// <param name="handler">Обработчик, используемый для связи с сервером АИИСКУЭ.</param>
        public RestClient(ProxySettings proxy, HttpClientHandler handler)
        {
            // A handler passed in stays owned by the caller; only a handler created here is
            // disposed with the client.
            _handler = handler ?? new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip,
            };

            _client = new HttpClient(_handler, handler == null);

            if (proxy != null)
            {
                // Built as "host:port", e.g. Host "proxy" and Port 8080 give "proxy:8080";
                // BypassOnLocal skips the proxy for local addresses.
                _webProxy = new WebProxy($"{proxy.Host}:{proxy.Port}", proxy.BypassOnLocal);

                if (proxy.AuthenticationInfo != null)
                {
                    if (proxy.AuthenticationInfo is WindowsAuthenticationInfo)
                    {
                        _webProxy.UseDefaultCredentials = true;
                    }
                    else if (proxy.AuthenticationInfo is BasicAuthenticationInfo basic)
                    {
                        _webProxy.Credentials = new NetworkCredential(basic.Login, basic.Password);
                    }
                    else
                    {
                        // Any other authentication type is rejected instead of connecting without
                        // proxy credentials.
                        throw new NotSupportedException("Неподдерживаемый тип аутентификации на прокси-сервере.");
                    }
                }

                // Applied before any request is sent; a handler that has already sent requests
                // rejects such changes.
                _handler.Proxy = _webProxy;
                _handler.UseProxy = true;
            }
            else
            {
                // With no settings the proxy is switched off explicitly, also on a handler passed
                // in.
                _handler.UseProxy = false;
            }
        }

        /// <summary>
        /// Создание нового экземпляра класса RestClient.
        /// </summary>
        /// <param name="proxy">Параметры прокси-сервера, используемого для работы с Интернет-соединением.</param>
        public RestClient(ProxySettings proxy) : this(proxy, null)
        {
        }

        /// <summary>
        /// Disposes the HttpClient and, where this client owns it, the handler; copies made by
        /// CreateCopy share that handler and lose it too.
        /// </summary>
        public override void Dispose()
        {
            _client.Dispose();
            _isDisposed = true;
        }

        /// <summary>
        /// Служит для создания нового клиента с заданными настройками таймаута
        /// </summary>
        /// <param name="newTimeoutSeconds">Таймаут в секундах</param>
        /// <returns></returns>
        public RestClient CreateCopy(int newTimeoutSeconds) => CreateCopy(TimeSpan.FromSeconds(newTimeoutSeconds));

        /// <summary>
        /// Служит для создания нового клиента с заданными настройками таймаута.
        /// </summary>
        /// <param name="newTimeout">
        /// Таймаут.
        /// Если значение не передано, то будет использован таймаут с параметрами исходного клиента.
        /// </param>
        /// <returns>Клон-объект исходного <see cref="RestClient"/>.</returns>
        public RestClient CreateCopy(TimeSpan? newTimeout = null)
        {
            // Shares the handler, so proxy and credentials match the source. Only BaseAddress, the
            // token and the optional timeout are carried over; Version and AcceptCompressed are
            // not.
            var restClient = new RestClient(_handler, false)
            {
                BaseAddress = BaseAddress
            };
            // Copies the token as it stands; later SetToken calls on either client do not reach
            // the other.
            restClient.SetToken(_token);

            if (newTimeout.HasValue)
            {
                // Allowed here because the new HttpClient has not sent any request yet.
                restClient.Timeout = newTimeout.Value;
            }

            return restClient;
        }

        /// <summary>
        /// Аутентифицирует пользователя на сервере.
        /// </summary>
        /// <param name="authInfo">Информация, используемая для аутентификации.</param>
        /// <param name="application">Приложение, используемое пользователем для работы с сервером (например, "Desktop").</param>
        /// <param name="cancellationToken">Маркер для отмены запроса.</param>
        /// <returns>Ответ сервера.</returns>
        /// <exception cref="AuthorizationFailedException">Не удается авторизоваться на сервере.</exception>
        public async Task<LoginResponseParameters> Authenticate(AuthenticationInfo authInfo, string application, CancellationToken cancellationToken)
        {
            var auth = new LoginClient(this);

            LoginResponseParameters response;

            if (authInfo is BasicAuthenticationInfo b)
            {
                // The password becomes a plain string only for the request body.
                response = await auth.LoginPlainAsync(b.RequireElevation, new AuthenticatePlainRequestParameters
                {
                    Application = application,
                    Login = b.Login,
                    Password = b.Password.ConvertToUnsecureString(),
                    Code = b.Code
                }, cancellationToken).ConfigureAwait(false);
            }
            else if (authInfo is WindowsAuthenticationInfo)
            {
                // Domain login goes through a separate client with default Windows credentials on,
                // reusing this proxy or, if the proxy is on but unset, the system default proxy.
                var tempClient = new RestClient(_handler.UseProxy ? (_handler.Proxy ?? WebRequest.DefaultWebProxy) : null, true)
                {
                    BaseAddress = BaseAddress,
                    Version = Version
                };
                // The temporary client owns its handler, so leaving the block disposes both.
                using (tempClient)
                {
                    // This route is pinned to API version 1.0.
                    var apiRoute = ApiRouteBuilder.CreateDefault("Login/Domain", new Version(1, 0));
                    response = await tempClient.PostAsync<LoginResponseParameters>(apiRoute.ToString(),
                        new AuthenticateRequestParameters { Application = application },
                        cancellationToken).ConfigureAwait(false);
                }
            }
            else
            {
                throw new NotSupportedException("Неизвестный тип аутентификации " + authInfo);
            }

            // The token is stored on this client, not the temporary one; an empty token leaves the
            // current token and header as they were.
            if (!string.IsNullOrEmpty(response.Token))
            {
                SetToken(response.Token);
            }

            return response;
        }

        /// <summary>
        /// Устанавливает JWT-токен авторизации для запросов.
        /// </summary>
        /// <param name="token">JWT-токен авторизации.</param>
        public void SetToken(string token)
        {
            _token = token;
            // Set in the default headers, so it applies to every later request from this client.
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        /// <summary>
        /// Удаляет токен авторизации. Все последующие запросы будут отправлены без данных авторизации.
        /// </summary>
        public void ClearToken()
        {
            _client.DefaultRequestHeaders.Authorization = null;
            _token = null;
        }

        /// <summary>
        /// Генерирует исключение по ошибочному результату запроса.
        /// </summary>
        /// <param name="result">Ответ сервера на запрос.</param>
        /// <returns>Асинхронная операция, возвращающая исключение на основе ответа сервера.</returns>
        private async Task<Exception> ResultToException(HttpResponseMessage result)
        {
            // The header marks a JSON ResponseParameters body; it is checked before the plain 401
            // path so a server error code takes precedence.
            if (result.Headers.Contains("X-Rallatro-Has-extended-error"))
            {
                var jsonError = result.Content.ReadAsStringAsync().Result;
                var response = JsonConvert.DeserializeObject<ResponseParameters>(jsonError);
                if (response != null)
                {
                    // Error codes are mapped only for these statuses; any other status with an
                    // extended error becomes RequestProcessingException with the server message.
                    if (result.StatusCode == StatusCode_UnprocessableEntity ||
                        result.StatusCode == HttpStatusCode.NotFound ||
                        result.StatusCode == HttpStatusCode.Forbidden || 
                        result.StatusCode == HttpStatusCode.Unauthorized ||
                        result.StatusCode == HttpStatusCode.ServiceUnavailable ||
                        result.StatusCode == HttpStatusCode.BadRequest)
                    {
                        if (response.ErrorCode == (int)ErrorCode.ForceRequired)
                        {
                            return new ForceRequiredException(response.ErrorMessage);
                        }
                        else if (response.ErrorCode == (int)ErrorCode.ForceDeleteRequired)
                        {
                            return new ForceDeleteRequiredException(response.ErrorMessage);
                        }
                        else if (response.ErrorCode == (int)ErrorCode.AccessDenied)
                        {
                            return new PermissionDeniedException(response.ErrorMessage);
                        }
                        else if (response.ErrorCode == (int)ErrorCode.InvalidToken)
                        {
                            //Если в процессе работы сервера истек срок жизни JWT, но текущий запрос прошел успешно,
                            //то вызываем событие с информацией о том, что нужно обновить JWT токен.
                            InvalidTokenExceptionHandled?.Invoke(this, new RallatroServerException(response.ErrorMessage, response.ErrorCode, (Dictionary<string, object>)response.Data));
                        }
                        // InvalidToken also ends here: the event fires first, then the caller
                        // still gets the generic server exception.
                        return new RallatroServerException(response.ErrorMessage, response.ErrorCode, (Dictionary<string, object>)response.Data);
                    }
                    return new RequestProcessingException(response.ErrorMessage, result.StatusCode);
                }
                else
                {
                    // A body that deserializes to null is passed on verbatim as the message.
                    return new RequestProcessingException(jsonError, result.StatusCode);
                }
            }
            else if (result.StatusCode == HttpStatusCode.Unauthorized)
            {
                string reason;
                // A Bearer error in WWW-Authenticate means the token was rejected, so the
                // InvalidToken description replaces the body.
                if (IsJwtRelatedError(result))
                {
                    reason = ErrorCode.InvalidToken.GetDescription();
                }
                else
                {
                    var message = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
                    reason = result.ReasonPhrase + Environment.NewLine + Environment.NewLine + message;
                }
                return new AuthorizationFailedException(reason);
            }

            var msg = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Only a response carrying the X-Rallatro header is treated as coming from the server;
            // any other failing response is reported as ProxyException.
            if (result.Headers.Contains("X-Rallatro"))
            {
                return new RequestProcessingException(result.ReasonPhrase + Environment.NewLine + Environment.NewLine + msg, result.StatusCode);
            }

            return new ProxyException(result.StatusCode, result.ReasonPhrase + Environment.NewLine + Environment.NewLine + msg);
        }

        private static bool IsJwtRelatedError(HttpResponseMessage result)
        {
            // Case-insensitive, e.g. Bearer error="invalid_token" upper-cased contains "BEARER
            // ERROR". A response without the header is not token-related.
            if (result.Headers.TryGetValues("WWW-AUTHENTICATE", out IEnumerable<string> headers))
                return headers.Any(x => x.ToUpperInvariant().Contains("BEARER ERROR"));

            return false;
        }

        /// <summary>
        /// Измененяет запись ресурса.
        /// </summary>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <param name="data">Объект, запрос записи которого отправляется.</param>
        /// <param name="timeout">Интервал таймаута.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public Task<HttpResponseMessage> PutAsync(string apiRoute, object data, TimeSpan timeout)
        {
            // A copy is used because Timeout on a client that has already sent requests cannot be
            // changed; AcceptCompressed is copied by hand because CreateCopy does not carry it.
            var client = CreateCopy();
            client.Timeout = timeout;
            client.AcceptCompressed = AcceptCompressed;
            return client.PutAsync(apiRoute, data);
        }

        /// <summary>
        /// Измененяет запись ресурса.
        /// </summary>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <param name="data">Объект, запрос записи которого отправляется.</param>
        /// <param name="cancellationToken">Токен отмены операции.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public async Task<HttpResponseMessage> PutAsync(string apiRoute, object data, CancellationToken cancellationToken)
        {
            CheckDisposed();

            // Serialized with default Json.NET settings; null data goes out as the JSON literal
            // null.
            var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            try
            {
                var result = await _client.PutAsync(apiRoute, content, cancellationToken).ConfigureAwait(false);
                if (!result.IsSuccessStatusCode)
                    throw await ResultToException(result).ConfigureAwait(false);

                return result;
            }
            catch (TaskCanceledException)
            {
                // A timeout and cancellation through cancellationToken both surface here, so
                // cancellation is reported as TimeoutException too.
                throw new TimeoutException(string.Format(Messages.UserSession_RequestTimeout, apiRoute));
            }
            catch (HttpRequestException ex) when (IsNoConnectionException(ex))
            {
                // Other HttpRequestExceptions fail the filter and propagate unchanged.
                throw new RequestConnectionException(ex.JoinMessages(" "));
            }
        }

        /// <summary>
        /// Полная проверка HttpRequestException на ошибку NoConnection(после тайм-аута).
        /// </summary>
        /// <param name="exc">Возникшее исключение</param>
        /// <returns>true, если подключение разорвано.</returns>
        public static bool IsNoConnectionException(HttpRequestException exc)
        {
            // Only the innermost exception is inspected: any WebException or IOException counts as
            // a lost connection, a SocketException only for the listed native codes.
            var netError = exc.GetBaseException() as WebException;

            if (netError != null)
            {
                return true;
            }
            else
            {
                var ioError = exc.GetBaseException() as System.IO.IOException;

                if (ioError != null)
                {
                    return true;
                }
                else
                {
                    if (exc.GetBaseException() is SocketException sError &&
                       (sError.NativeErrorCode == 10053 ||
                        sError.NativeErrorCode == 10054 ||
                        sError.NativeErrorCode == 10051 ||
                        sError.NativeErrorCode == 10061 ||
                        sError.NativeErrorCode == 10060 ||
                        sError.NativeErrorCode == 10065))
                    {
                        return true;
                    }
                }
            }

            // Any other base exception or socket code is not treated as a lost connection.
            return false;
        }

        /// <summary>
        /// Отправляет запись ресурса.
        /// </summary>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <param name="data">Объект, запрос записи которого отправляется.</param>
        /// <param name="cancellationToken">Токен отмены операции.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public async Task<HttpResponseMessage> PostAsync(string apiRoute, object data, CancellationToken cancellationToken)
        {
            CheckDisposed();

            var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            try
            {
                var result = await _client.PostAsync(apiRoute, content, cancellationToken).ConfigureAwait(false);
                if (!result.IsSuccessStatusCode)
                    throw await ResultToException(result).ConfigureAwait(false);

                return result;
            }
            catch (TaskCanceledException)
            {
                throw new TimeoutException(string.Format(Messages.UserSession_RequestTimeout, apiRoute));
            }
            catch (HttpRequestException ex) when (IsNoConnectionException(ex))
            {
                throw new RequestConnectionException(ex.JoinMessages(" "));
            }
        }

        /// <summary>
        /// Отправляет запись ресурса.
        /// </summary>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <param name="data">Объект, запрос записи которого отправляется.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public Task<HttpResponseMessage> PostAsync(string apiRoute, object data) => PostAsync(apiRoute, data, CancellationToken.None);

        /// <summary>
        /// Отправляет запись ресурса.
        /// </summary>
        /// <typeparam name="TResult">Тип объекта, возвращаемого сервером.</typeparam>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <param name="data">Объект, запрос записи которого отправляется.</param>
        /// <param name="cancellationToken">Токен отмены операции.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public async Task<TResult> PostAsync<TResult>(string apiRoute, object data, CancellationToken cancellationToken)
        {
            var result = await PostAsync(apiRoute, data, cancellationToken).ConfigureAwait(false);

            string json = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
            // A body of "null" yields null and is rejected with the raw JSON in the message.
            TResult test = JsonConvert.DeserializeObject<TResult>(json);

            if (test == null)
            {
                throw new System.IO.InvalidDataException("Не удалось десериализовать ответ сервера." + Environment.NewLine + Environment.NewLine + json);
            }

            return test;
        }

        /// <summary>
        /// Отправляет запись ресурса.
        /// </summary>
        /// <typeparam name="TResult">Тип объекта, возвращаемого сервером.</typeparam>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <param name="data">Объект, запрос записи которого отправляется.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public Task<TResult> PostAsync<TResult>(string apiRoute, object data) => PostAsync<TResult>(apiRoute, data, CancellationToken.None);

        /// <summary>
        /// Отправляет запрос на получение ресурса.
        /// </summary>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public async Task<HttpResponseMessage> GetAsync(string apiRoute)
        {
            CheckDisposed();

            try
            {
                // No cancellation token here; only Timeout ends a request that hangs.
                var result = await _client.GetAsync(apiRoute).ConfigureAwait(false);
                if (!result.IsSuccessStatusCode)
                    throw await ResultToException(result).ConfigureAwait(false);

                return result;
            }
            catch (TaskCanceledException)
            {
                throw new TimeoutException(string.Format(Messages.UserSession_RequestTimeout, apiRoute));
            }
            catch (HttpRequestException ex) when (IsNoConnectionException(ex))
            {
                throw new RequestConnectionException(ex.JoinMessages(" "));
            }
        }

        /// <summary>
        /// Отправляет запрос на получение ресурса.
        /// </summary>
        /// <typeparam name="TResult">Тип объекта, возвращаемого сервером.</typeparam>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public async Task<TResult> GetAsync<TResult>(string apiRoute)
        {
            var result = await GetAsync(apiRoute).ConfigureAwait(false);

            string json = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
            TResult test = JsonConvert.DeserializeObject<TResult>(json);

            if (test == null)
            {
                throw new System.IO.InvalidDataException("Не удалось десериализовать ответ сервера." + Environment.NewLine + Environment.NewLine + json);
            }

            return test;
        }

        /// <summary>
        /// Отправляет запрос об удалении ресурса.
        /// </summary>
        /// <param name="apiRoute">Маршрут запроса.</param>
        public async Task DeleteAsync(string apiRoute)
        {
            CheckDisposed();

            try
            {
                var result = await _client.DeleteAsync(apiRoute).ConfigureAwait(false);
                if (!result.IsSuccessStatusCode)
                    throw await ResultToException(result).ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
                throw new TimeoutException(string.Format(Messages.UserSession_RequestTimeout, apiRoute));
            }
            catch (HttpRequestException ex) when (IsNoConnectionException(ex))
            {
                throw new RequestConnectionException(ex.JoinMessages(" "));
            }
        }

        /// <summary>
        /// Устанавливает сквозное соединение с сервером по HTTP.
        /// </summary>
        /// <param name="url">Адрес туннеля.</param>
        /// <returns></returns>
        public HubConnection GetHub(string url)
        {
            // The transport set depends on the OS version, see GetSupportedSignalRTransports.
            var transportSupported = GetSupportedSignalRTransports();
            return new HubConnectionBuilder()
                .WithUrl(_client.BaseAddress?.ToString() + url, transportSupported,
                o =>
                {
                    // Reads _token on each call, so a token set after Build is used on the next
                    // connect.
                    o.AccessTokenProvider = () => Task.FromResult(_token);
                    // The SignalR handler gets the same proxy settings as this client.
                    o.HttpMessageHandlerFactory = msg =>
                    {
                        if (msg is HttpClientHandler h)
                        {
                            h.Proxy = _handler.Proxy;
                            h.UseProxy = _handler.UseProxy;
                        }
                        return msg;
                    };
                }).AddNewtonsoftJsonProtocol(c =>
                {
                    // Enums in hub payloads are read and written as names.
                    c.PayloadSerializerSettings.Converters.Add(new StringEnumConverter());
                })
                .Build();
        }

        private static HttpTransportType GetSupportedSignalRTransports()
        {
            var windows7Sp1 = new Version(6, 1, 7601);
            var cur = Environment.OSVersion.Version;
            // Revision is dropped so only major, minor and build take part in the comparison.
            var curComp = new Version(cur.Major, cur.Minor, cur.Build);

            // Strictly newer than 6.1.7601: e.g. 6.2.9200 gets all three transports, while
            // 6.1.7601 itself and older get long polling only.
            if (windows7Sp1.CompareTo(curComp) < 0)
            {
                //Websockets, SSE and longpolling are supported.
                return HttpTransportType.WebSockets | HttpTransportType.ServerSentEvents | HttpTransportType.LongPolling;
            }
            else
            {
                //Only longpolling is supported.
                return HttpTransportType.LongPolling;
            }
        }

        /// <summary>
        /// Same error and exception mapping as the other verbs; the timeout message names
        /// request.RequestUri.
        /// </summary>
        public override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken)
        {
            CheckDisposed();

            try
            {
                var result = await _client.SendAsync(request, completionOption, cancellationToken).ConfigureAwait(false);
                if (!result.IsSuccessStatusCode)
                    throw await ResultToException(result).ConfigureAwait(false);

                return result;
            }
            catch (TaskCanceledException)
            {
                throw new TimeoutException(string.Format(Messages.UserSession_RequestTimeout, request.RequestUri));
            }
            catch (HttpRequestException ex) when (IsNoConnectionException(ex))
            {
                throw new RequestConnectionException(ex.JoinMessages(" "));
            }
        }

        private void CheckDisposed()
        {
            if (_isDisposed)
            {
                // Every request method calls this first, so after Dispose they throw instead of
                // touching the disposed HttpClient.
                throw new NoConnectionException();
            }
        }
    }
}
