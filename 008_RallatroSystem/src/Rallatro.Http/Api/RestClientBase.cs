using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Базовый класс HTTP-клиента, через который клиенты REST API (<c>*Client</c>) отправляют запросы серверу.
    /// </summary>
    /// <remarks>
    /// Наследник (<see cref="RestClient"/>) добавляет адрес сервера, маркер авторизации и преобразует
    /// ответы с ошибкой в исключения.
    /// </remarks>
    public abstract class RestClientBase : IDisposable
    {
        /// <summary>
        /// Отправляет HTTP-запрос серверу.
        /// </summary>
        /// <param name="request">Запрос.</param>
        /// <param name="completionOption">Момент завершения операции (после чтения заголовков или всего ответа).</param>
        /// <param name="cancellationToken">Маркер отмены.</param>
        /// <returns>Успешный ответ сервера.</returns>
        public abstract Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken);

        /// <summary>
        /// Освобождает ресурсы клиента.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
