using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Ответ сервера с содержимым файла: поток данных и заголовки ответа.
    /// </summary>
    public sealed class FileResponse : IDisposable
    {
        private readonly HttpResponseMessage _response;

        /// <summary>
        /// Возвращает код состояния HTTP ответа.
        /// </summary>
        public int StatusCode => (int)_response.StatusCode;

        /// <summary>
        /// Возвращает заголовки ответа.
        /// </summary>
        public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; }

        /// <summary>
        /// Возвращает поток с содержимым файла.
        /// </summary>
        public Stream Stream { get; }

        internal FileResponse(HttpResponseMessage response, Stream stream)
        {
            _response = response;
            Stream = stream;
            Headers = response.Headers.Concat(response.Content.Headers).ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Закрывает поток и ответ сервера.
        /// </summary>
        public void Dispose()
        {
            Stream.Dispose();
            _response.Dispose();
        }
    }
}
