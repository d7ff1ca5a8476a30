using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Общая часть клиентов REST API: маршрут под api/v0.1/, тело запроса и ответа в JSON.
    /// </summary>
    public abstract class ApiClientBase
    {
        /// <summary>
        /// Возвращает HTTP-клиент, через который отправляются запросы.
        /// </summary>
        protected RestClientBase Client { get; }

        /// <summary>
        /// Инициализирует клиента REST API.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        protected ApiClientBase(RestClientBase client)
        {
            Client = client ?? throw new ArgumentNullException(nameof(client));
        }

        /// <summary>
        /// Создает маршрут запроса под api/v0.1/.
        /// </summary>
        /// <param name="route">Маршрут после версии API, например "Core/Nodes".</param>
        protected static ApiRouteBuilder Route(string route) => ApiRouteBuilder.CreateDefault(route);

        /// <summary>
        /// Отправляет GET-запрос и возвращает данные ответа.
        /// </summary>
        protected Task<T> GetJsonAsync<T>(ApiRouteBuilder route, CancellationToken cancellationToken = default(CancellationToken))
            => SendAsync<T>(HttpMethod.Get, route, null, true, cancellationToken);

        /// <summary>
        /// Отправляет POST-запрос и возвращает данные ответа.
        /// </summary>
        protected Task<T> PostJsonAsync<T>(ApiRouteBuilder route, object body, CancellationToken cancellationToken = default(CancellationToken))
            => SendAsync<T>(HttpMethod.Post, route, body, true, cancellationToken);

        /// <summary>
        /// Отправляет POST-запрос без данных в ответе.
        /// </summary>
        protected Task PostJsonAsync(ApiRouteBuilder route, object body, CancellationToken cancellationToken = default(CancellationToken))
            => SendAsync<object>(HttpMethod.Post, route, body, false, cancellationToken);

        /// <summary>
        /// Отправляет PUT-запрос и возвращает данные ответа.
        /// </summary>
        protected Task<T> PutJsonAsync<T>(ApiRouteBuilder route, object body, CancellationToken cancellationToken = default(CancellationToken))
            => SendAsync<T>(HttpMethod.Put, route, body, true, cancellationToken);

        /// <summary>
        /// Отправляет PUT-запрос без данных в ответе.
        /// </summary>
        protected Task PutJsonAsync(ApiRouteBuilder route, object body, CancellationToken cancellationToken = default(CancellationToken))
            => SendAsync<object>(HttpMethod.Put, route, body, false, cancellationToken);

        /// <summary>
        /// Отправляет DELETE-запрос.
        /// </summary>
        protected Task DeleteJsonAsync(ApiRouteBuilder route, CancellationToken cancellationToken = default(CancellationToken))
            => SendAsync<object>(HttpMethod.Delete, route, null, false, cancellationToken);

        /// <summary>
        /// Отправляет DELETE-запрос и возвращает данные ответа.
        /// </summary>
        protected Task<T> DeleteJsonAsync<T>(ApiRouteBuilder route, CancellationToken cancellationToken = default(CancellationToken))
            => SendAsync<T>(HttpMethod.Delete, route, null, true, cancellationToken);

        /// <summary>
        /// Добавляет параметр запроса, если значение задано.
        /// </summary>
        protected static ApiRouteBuilder AddOptional<TValue>(ApiRouteBuilder route, string name, TValue? value) where TValue : struct
        {
            return value.HasValue ? route.AddParameter(name, value.Value) : route;
        }

        /// <summary>
        /// Отправляет POST-запрос с файлом и полями формы (multipart/form-data) и возвращает данные ответа.
        /// </summary>
        protected Task<T> PostFileAsync<T>(ApiRouteBuilder route, FileParameter file, IDictionary<string, string> fields, CancellationToken cancellationToken)
        {
            var content = new MultipartFormDataContent();
            foreach (var field in fields)
            {
                if (field.Value != null)
                {
                    content.Add(new StringContent(field.Value), field.Key);
                }
            }
            var fileContent = new StreamContent(file.Data);
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType ?? "application/octet-stream");
            content.Add(fileContent, "file", file.FileName ?? "file");
            return SendAsync<T>(HttpMethod.Post, route, content, true, cancellationToken);
        }

        private async Task<T> SendAsync<T>(HttpMethod method, ApiRouteBuilder route, object body, bool resultExpected, CancellationToken cancellationToken)
        {
            using (var request = new HttpRequestMessage(method, route.ToString()))
            {
                if (body is HttpContent content)
                {
                    request.Content = content;
                }
                else if (body != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }

                using (var response = await Client.SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken).ConfigureAwait(false))
                {
                    var json = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!resultExpected)
                    {
                        return default(T);
                    }
                    if (response.StatusCode == HttpStatusCode.NoContent || string.IsNullOrWhiteSpace(json))
                    {
                        throw new ApiException("Сервер не вернул данных (код " + (int)response.StatusCode + ").", (int)response.StatusCode, json);
                    }
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
        }
    }
}
