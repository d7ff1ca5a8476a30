/*
 * Tests the routes and error handling of the HTTP API clients. SdkTestHandler records each request
 * and returns a canned response. Checks cover the path and query each client builds, the date
 * interval check in ApiRouteBuilder, and the ApiException raised when no content comes back where
 * a result is expected.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Http.Api;
using Xunit;

namespace Rallatro.Tests.Sdk
{
    public class ApiRouteTests
    {
        [Fact]
        public async Task IncidentsForNodeGroupAndPeriod_GetsRouteWithIdAndDateInterval()
        {
            // Every request gets 200 with an empty JSON array, enough for the client to finish.
            var handler = new SdkTestHandler(r => SdkTestHandler.Json(HttpStatusCode.OK, "[]"));
            var client = new IncidentsClient(SdkTestHandler.CreateClient(handler));

            await client.GetForNodeGroupAndPeriodAsync(5, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31, 23, 30, 0));

            var request = handler.Requests.Single();
            Assert.Equal("GET", request.Method.Method);
            // The path is unescaped before comparing, so encoded characters in the dates compare
            // as plain text; the dates are in ISO 8601 form.
            Assert.Equal("/api/v0.1/Incidents/NodeGroup/5/2024-01-01T00:00:00/2024-01-31T23:30:00", Uri.UnescapeDataString(request.RequestUri.AbsolutePath));
        }

        [Fact]
        public async Task ListParameter_IsRepeatedPerValue_AndUnsetOptionalParametersAreLeftOut()
        {
            var handler = new SdkTestHandler(r => SdkTestHandler.Json(HttpStatusCode.OK, "{}"));
            var client = SdkTestHandler.CreateClient(handler);

            await new EquipmentClient(client).GetEquipmentListAsync(new[] { 3, 7 });
            await new MeasurePointsClient(client).GetMeasurePointsByNodeIdAsync(9, getEquipment: true);

            // A list parameter is repeated once per value under the same name.
            Assert.Equal("?id=3&id=7", handler.Requests[0].RequestUri.Query);
            // Unset optional parameters are left out; the bool is written as True.
            Assert.Equal("/api/v0.1/Core/MeasurePoints/Node/9?getEquipment=True", handler.Requests[1].RequestUri.PathAndQuery);
        }

        [Fact]
        public void DateInterval_StartAfterEnd_IsRejected()
        {
            var builder = ApiRouteBuilder.CreateDefault("Incidents");

            // A start after the end is refused when the route is built, before any request.
            Assert.ThrowsAny<ArgumentException>(() => builder.AddDateInterval(new DateTime(2024, 2, 1), new DateTime(2024, 1, 1)));
        }

        [Fact]
        public async Task NoContent_WhereResultExpected_ThrowsApiException204()
        {
            var handler = new SdkTestHandler(r => new HttpResponseMessage(HttpStatusCode.NoContent));
            var client = new IncidentsClient(SdkTestHandler.CreateClient(handler));

            // A 204 response where a body is expected becomes an ApiException with status 204.
            var ex = await Assert.ThrowsAsync<ApiException>(() => client.GetIncidentDataAsync(12));

            Assert.Equal(204, ex.StatusCode);
        }
    }
}
