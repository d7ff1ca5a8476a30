/*
 * Sends telemetry to a local HttpListener and checks what reaches it. A TelemetryClient over a
 * DirectChannel posts JSON to the channel URL. BugReport, taken through the common alias, builds
 * its message from the client context. Each network test gets a free loopback port, starts the
 * listener, then sends. It then answers the captured request itself, so the send task only
 * completes after the response is closed. The last test fills a dictionary of system properties
 * from static registration data and an assembly.
 */
extern alias common;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Rallatro.Telemetry;
using Rallatro.Telemetry.Channel;
using Rallatro.Telemetry.Utils;
using Xunit;

namespace Rallatro.Tests.Core
{
    public class TelemetryTests
    {
        [Fact]
        public async Task BugReport_PostsReportWithContextToChannelUrl()
        {
            // Port 0 lets the OS pick a free port; it is read and released so HttpListener can
            // listen on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var http = new HttpListener();
            http.Prefixes.Add($"http://127.0.0.1:{port}/track/");
            http.Start();
            try
            {
                // The wait for a request is started before sending, and awaited only after the
                // send has begun.
                var received = http.GetContextAsync();
                var client = new TelemetryClient(new DirectChannel($"http://127.0.0.1:{port}/track/"));
                client.Context.Initialize("token1", "Rallatro.Test", "id1", "1.2.3");
                client.Context.License.Type = "Free";
                // Отчёт об ошибке так, как его отправляет ExceptionHandler программ (005, 007).
                var report = new common::Rallatro.Common.BugReport(client, "Необрабатываемое исключение", new InvalidOperationException("сбой"), null);

                // Not awaited yet: the POST cannot finish until the listener below has read it and
                // answered.
                var sending = report.SendReportAsync();
                var context = await received;
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                context.Response.StatusCode = 200;
                context.Response.Close();
                await sending;
                // Flush after the send, so nothing queued in the client stays behind the test.
                client.Flush();

                Assert.Equal("POST", context.Request.HttpMethod);
                var json = JObject.Parse(body);
                Assert.Equal("Необрабатываемое исключение", (string)json["message"]);
                // The exception is sent as an object whose type field holds the full type name.
                Assert.Equal("System.InvalidOperationException", (string)json["exception"]["type"]);
                Assert.Equal("token1", (string)json["context"]["Token"]);
                Assert.Equal("Rallatro.Test", (string)json["context"]["Component"]["Name"]);
                Assert.Equal("Free", (string)json["context"]["License"]["Type"]);
                // The device id is filled by the context itself, as Initialize was given no
                // device.
                Assert.False(string.IsNullOrEmpty((string)json["context"]["Device"]["Id"]));
                // A report built this way is marked as not tracked by the user.
                Assert.Equal("no", (string)json["properties"]["IsTrackedByUser"]);
            }
            finally
            {
                http.Close();
            }
        }

        [Fact]
        public async Task TrackException_FailsWhenServerAnswersError()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var http = new HttpListener();
            // The prefix is the root here, so a request to any path on the port is captured.
            http.Prefixes.Add($"http://127.0.0.1:{port}/");
            http.Start();
            try
            {
                var received = http.GetContextAsync();
                var client = new TelemetryClient(new DirectChannel($"http://127.0.0.1:{port}/"));
                var sending = client.TrackException(new Exception("x"), "m", new Dictionary<string, string>());
                var context = await received;
                // Answering 500 makes the pending TrackException task fault.
                context.Response.StatusCode = 500;
                context.Response.Close();

                // ThrowsAnyAsync accepts any exception type derived from Exception, as the
                // concrete type is not fixed here.
                await Assert.ThrowsAnyAsync<Exception>(() => sending);
            }
            finally
            {
                http.Close();
            }
        }

        [Fact]
        public void FillSystemInfoProperties_AddsApplicationAndAssemblies()
        {
            var properties = new Dictionary<string, string>();
            // RegistrationInfo is static, so this value stays for any later test in the same
            // process.
            TelemetryUtils.RegistrationInfo = "рег";

            TelemetryUtils.FillSystemInfoProperties(properties, typeof(TelemetryTests).Assembly);

            Assert.Equal("рег", properties["registration"]);
            Assert.False(string.IsNullOrEmpty(properties["applicationTitle"]));
            Assert.False(string.IsNullOrEmpty(properties["applicationVersion"]));
            // The list of loaded assemblies includes the project's own assemblies.
            Assert.Contains("Rallatro", properties["assemblies"]);
        }
    }
}
