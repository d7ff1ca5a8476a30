/*
 * Fakes the HTTP layer for SDK tests: a RestClient built over this handler records each request it
 * sends in Requests and answers it through the supplied callback, with no network involved. Json
 * builds a UTF-8 JSON reply for such callbacks, and CreateClient wires a handler into a client
 * with a fixed base address.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Http;

namespace Rallatro.Tests.Sdk
{
    /// <summary>
    /// Обработчик HTTP для тестов SDK: запоминает запросы и отвечает заданным ответом, без сети.
    /// </summary>
    internal sealed class SdkTestHandler : HttpClientHandler
    {
        /// <summary>
        /// Picks the reply for each request; it is called directly inside SendAsync, so whatever it
        /// returns or throws reaches the caller unchanged.
        /// </summary>
        private readonly Func<HttpRequestMessage, HttpResponseMessage> _respond;

        public List<HttpRequestMessage> Requests { get; } = new List<HttpRequestMessage>();

        public SdkTestHandler(Func<HttpRequestMessage, HttpResponseMessage> respond)
        {
            _respond = respond;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Requests are recorded before the callback runs, so a request still appears in the
            // list even if the callback throws.
            Requests.Add(request);
            var response = _respond(request);
            // Points the reply back at the request that produced it, so code that reads
            // response.RequestMessage sees the recorded request.
            response.RequestMessage = request;
            return Task.FromResult(response);
        }

        public static HttpResponseMessage Json(HttpStatusCode status, string json)
        {
            return new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        }

        public static RestClient CreateClient(SdkTestHandler handler)
        {
            // The factory always returns this one handler instance, so every request made through
            // the client lands in the same Requests list.
            return new RestClient(() => handler) { BaseAddress = new Uri("http://127.0.0.1:5000/") };
        }
    }
}
