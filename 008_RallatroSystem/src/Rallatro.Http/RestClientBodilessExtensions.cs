using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Rallatro.Http
{
    /// <summary>
    /// Запросы POST и PUT без тела запроса.
    /// </summary>
    public static class RestClientBodilessExtensions
    {
        /// <summary>
        /// Отправляет POST-запрос без тела.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public static Task<HttpResponseMessage> PostAsync(this RestClient client, string apiRoute)
        {
            return client.PostAsync(apiRoute, null, CancellationToken.None);
        }

        /// <summary>
        /// Отправляет POST-запрос без тела и читает ответ.
        /// </summary>
        /// <typeparam name="TResult">Тип ответа.</typeparam>
        /// <param name="client">HTTP-клиент сервера.</param>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public static Task<TResult> PostAsync<TResult>(this RestClient client, string apiRoute)
        {
            return client.PostAsync<TResult>(apiRoute, null, CancellationToken.None);
        }

        /// <summary>
        /// Отправляет PUT-запрос без тела.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        /// <param name="apiRoute">Маршрут запроса.</param>
        /// <returns>Ответ сервера на запрос.</returns>
        public static Task<HttpResponseMessage> PutAsync(this RestClient client, string apiRoute)
        {
            return client.PutAsync(apiRoute, null, CancellationToken.None);
        }
    }
}
