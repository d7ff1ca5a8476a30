using System;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Исключение клиента REST API: сервер ответил кодом, которого метод клиента не ожидал
    /// (например, 204 без данных там, где ожидается результат).
    /// </summary>
    [Serializable]
    public class ApiException : Exception
    {
        /// <summary>
        /// Возвращает код состояния HTTP ответа.
        /// </summary>
        public int StatusCode { get; }

        /// <summary>
        /// Возвращает тело ответа сервера.
        /// </summary>
        public string Response { get; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ApiException"/>.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        /// <param name="statusCode">Код состояния HTTP.</param>
        /// <param name="response">Тело ответа.</param>
        public ApiException(string message, int statusCode, string response)
            : base(message)
        {
            StatusCode = statusCode;
            Response = response;
        }
    }
}
