/*
 * Checks that starting a node's auto-poll task creates one session on the only port and that a log
 * event for that session reaches a subscriber. A service on loopback and port COM1 are created,
 * and a node with one direct connection to that port. A measure point with one AutoPoll entry for
 * daily data gives the node its task. The watcher is subscribed and confirmed before anything
 * starts, so the first log line of the session can be caught.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Poll;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkPollTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkPollTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task AutoPollTask_IsStarted_AndItsSessionAndPortAreListed()
        {
            var server = await _standIn.ConnectAsync();
            // TrySetResult keeps only the first log event. Later ones are ignored.
            var logLine = new TaskCompletionSource<PollSessionLogEventArgs>();
            var watcher = new PollSessionLogWatcher(server);
            watcher.LogRecordAdded += (sender, e) => logLine.TrySetResult(e);
            watcher.Subscribe();
            // Waits until the server has accepted the watcher's subscription so that no early log
            // line is lost.
            await StandInFixture.SubscriptionsAcceptedAsync(server);
            var service = server.PollPorts.NewPollService("Служба опроса");
            service.IpAddress = System.Net.IPAddress.Loopback;
            await service.SaveAsync();
            var port = server.PollPorts.NewPollPort("COM1");
            port.PollService = service;
            await port.SaveAsync();
            var node = server.Nodes.NewNode("Котельная 7");
            var connection = node.PollConnections.CreateNew(CommunicationLink.Direct, "Прямое подключение");
            connection.PollPortId = port.Id;
            node.PollConnections.Add(connection);
            await node.SaveAsync();
            // Reloading returns the connection with its saved Id. Single() below needs exactly
            // one.
            node = await server.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.PollConnections);
            var point = node.NewMeasurePoint("Отопление", SystemType.Heat);
            point.AutoPoll.Add(new AutoPoll { PollConnectionId = node.PollConnections.Single().Id, RequestedDataMask = DeviceDataType.Day, MaxAttempts = 1 });
            await point.SaveAsync();

            var task = (await server.Poll.GetNodePollTaskList(node.Id)).Single();
            // Started once, so one session is expected, and the port's PollSessionCount should be
            // 1.
            await task.StartAsync();
            var sessions = await server.PollSessions.GetListByTaskId(task.Id);
            var ports = await server.PollPorts.GetListAsync();
            // Waits up to 10 s for the first log line without throwing on timeout. If it never
            // came, the IsCompleted check fails.
            await Task.WhenAny(logLine.Task, Task.Delay(TimeSpan.FromSeconds(10)));

            Assert.Equal(node.Id, task.Node.Id);
            Assert.Single(sessions);
            Assert.Equal("COM1", ports.Single().Title);
            Assert.Equal(1, ports.Single().PollSessionCount);
            Assert.True(logLine.Task.IsCompleted);
            Assert.Equal(sessions.Single().Id, logLine.Task.Result.PollSessionId);
            watcher.Dispose();
            await server.DisconnectAsync();
        }
    }
}
