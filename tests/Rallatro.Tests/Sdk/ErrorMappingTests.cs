/*
 * Checks how RestClient turns failed HTTP exchanges into typed exceptions. ExtendedError builds a
 * JSON error body with ErrorCode, ErrorMessage and a Data object, and adds the extended-error
 * header. Send wires a handler that always answers with that response into a client and starts a
 * GET. The tests assert the exception type chosen for each ErrorCode, the description text of
 * codes that share one exception type, the InvalidTokenExceptionHandled event, and the mapping of
 * a canceled request and of a plain 401.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Networking;
using Rallatro.Utils;
using Xunit;

namespace Rallatro.Tests.Sdk
{
    public class ErrorMappingTests
    {
        private static HttpResponseMessage ExtendedError(HttpStatusCode status, int errorCode, string message)
        {
            // The message is concatenated into the JSON string literal without escaping, so
            // callers must pass text with no quotes or backslashes. The Data object is what later
            // surfaces as ErrorData.
            var response = SdkTestHandler.Json(status,
                "{\"ErrorCode\":" + errorCode + ",\"ErrorMessage\":\"" + message + "\",\"Data\":{\"Key\":\"Value\"}}");
            // The header is what separates these responses from the plain 401 in the last test,
            // which carries no header and maps to AuthorizationFailedException instead.
            response.Headers.Add("X-Rallatro-Has-extended-error", "true");
            return response;
        }

        /// <summary>
        /// Send is not async, so it may take an out parameter. It returns the pending task for the
        /// caller to await and hands back the client for tests that need it.
        /// </summary>
        private static Task<HttpResponseMessage> Send(HttpResponseMessage answer, out RestClient client)
        {
            // The lambda ignores the request and returns the same response object on every call.
            var handler = new SdkTestHandler(r => answer);
            client = SdkTestHandler.CreateClient(handler);
            return client.GetAsync("api/v0.1/Core/Nodes");
        }

        [Fact]
        public async Task ErrorCode200_IsForceRequired()
        {
            // The statuses differ across these tests (422 here, 400 and 403 below), so the
            // exception type is checked against the ErrorCode. ErrorMessage passes through
            // unchanged as the exception message.
            var ex = await Assert.ThrowsAsync<ForceRequiredException>(() => Send(ExtendedError((HttpStatusCode)422, (int)ErrorCode.ForceRequired, "Нужно подтверждение"), out _));
            Assert.Equal("Нужно подтверждение", ex.Message);
        }

        [Fact]
        public async Task ErrorCode201_IsForceDeleteRequired()
        {
            await Assert.ThrowsAsync<ForceDeleteRequiredException>(() => Send(ExtendedError(HttpStatusCode.BadRequest, (int)ErrorCode.ForceDeleteRequired, "Объект используется"), out _));
        }

        [Fact]
        public async Task ErrorCode4000_IsPermissionDenied()
        {
            await Assert.ThrowsAsync<PermissionDeniedException>(() => Send(ExtendedError(HttpStatusCode.Forbidden, (int)ErrorCode.AccessDenied, "Доступ запрещен"), out _));
        }

        [Fact]
        public async Task ServerStartErrorAndCanceledOperation_AreToldApart()
        {
            // Both codes produce the same RallatroServerException type, so only the Error value
            // tells them apart.
            var started = await Assert.ThrowsAsync<RallatroServerException>(() => Send(ExtendedError(HttpStatusCode.BadRequest, (int)ErrorCode.ServerStartError, "Сервер не запущен"), out _));
            var canceled = await Assert.ThrowsAsync<RallatroServerException>(() => Send(ExtendedError(HttpStatusCode.BadRequest, (int)ErrorCode.OperationCanceled, "Отменено"), out _));

            // GetDescription yields a fixed English text for ServerStartError and the Russian
            // resource text for OperationCanceled, independent of the ErrorMessage sent.
            Assert.Equal("Server is not started. Please check detailed description.", started.Error.GetDescription());
            Assert.Equal("Операция отменена пользователем.", canceled.Error.GetDescription());
        }

        [Fact]
        public async Task InvalidToken_RaisesTokenEvent_AndThrowsServerExceptionWithCodeAndData()
        {
            RallatroServerException raised = null;
            var handler = new SdkTestHandler(r => ExtendedError(HttpStatusCode.Unauthorized, (int)ErrorCode.InvalidToken, "Сеанс недействителен"));
            var client = SdkTestHandler.CreateClient(handler);
            // The handler keeps the event argument so the test can prove the event fired and the
            // exception was still thrown afterwards.
            client.InvalidTokenExceptionHandled += (s, e) => raised = e;

            var ex = await Assert.ThrowsAsync<RallatroServerException>(() => client.GetAsync("api/v0.1/Core/Nodes"));

            Assert.NotNull(raised);
            Assert.Equal(ErrorCode.InvalidToken, ex.Error);
            // The Data object from the body is exposed as the ErrorData dictionary keyed by
            // property name.
            Assert.Equal("Value", ex.ErrorData["Key"]);
        }

        [Fact]
        public async Task CanceledRequest_IsTimeoutWithTheResourceText()
        {
            // A TaskCanceledException thrown by the handler must come out as TimeoutException
            // carrying the resource message, not as a cancellation.
            var handler = new SdkTestHandler(r => throw new TaskCanceledException());
            var client = SdkTestHandler.CreateClient(handler);

            var ex = await Assert.ThrowsAsync<TimeoutException>(() => client.GetAsync("api/v0.1/Core/Nodes"));

            Assert.Equal("Истекло время ожидания ответа от сервера.", ex.Message);
        }

        [Fact]
        public async Task Unauthorized_WithoutExtendedError_IsAuthorizationFailed()
        {
            var answer = new HttpResponseMessage(HttpStatusCode.Unauthorized) { Content = new StringContent("no") };
            await Assert.ThrowsAsync<AuthorizationFailedException>(() => Send(answer, out _));
        }
    }
}
