/*
 * Drives one auto-poll session end to end, with a PollServiceClient on the admin connection acting
 * as the poll service. A second connection, logged in as operator, checks that it sees the results
 * as live events and through reads. Ports, a device and a measure point are created first, and the
 * node's poll task is started twice so that there is one closed session and one open one. The
 * client then logs messages, saves current data, raises a device clock event and closes the first
 * session. The viewer waits for the events and reads ports, sessions, the log and the data back.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Poll;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    /// <summary>
    /// IClassFixture gives every test in this class the same StandInFixture instance, so they share
    /// one server process.
    /// </summary>
    public class SdkPollServiceTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkPollServiceTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task PollService_ReportsItsWork_AnotherSessionReadsIt()
        {
            // Objects are created and poll calls are made through admin. The operator connection
            // only listens and reads, so each check proves that the data reached another session.
            var admin = await _standIn.ConnectAsync();
            var viewer = await _standIn.ConnectAsync("operator", "operator");
            // The event handler adds to this queue while the wait loop counts it, so the queue has
            // to be concurrent. It also keeps the order in which events arrived.
            var lines = new ConcurrentQueue<PollSessionLogEventArgs>();
            // TrySetResult keeps the first clock event and ignores any later one without throwing.
            var clock = new TaskCompletionSource<DeviceTimeDifferenceEventArgs>();
            var watcher = new PollSessionLogWatcher(viewer);
            watcher.LogRecordAdded += (sender, e) => lines.Enqueue(e);
            watcher.Subscribe();
            viewer.Equipment.DeviceTimeDifference += (sender, e) => clock.TrySetResult(e);
            viewer.Equipment.SubscribeEvents();
            // Until the server has accepted both subscriptions, events raised by the steps below
            // could be lost.
            await StandInFixture.SubscriptionsAcceptedAsync(viewer);

            // Creates a poll service with the given token and one port bound to it, saved in that
            // order because the port refers to the saved service.
            async Task<PollPort> NewPort(string title, string token)
            {
                var service = admin.PollPorts.NewPollService("Служба " + token);
                service.Token = token;
                await service.SaveAsync();
                var port = admin.PollPorts.NewPollPort(title);
                port.PollService = service;
                await port.SaveAsync();
                return port;
            }
            var com3 = await NewPort("COM3", "tok-north");
            // COM5 shares COM3's service, so token tok-north owns two ports. COM4 goes to a second
            // service, and the port list check expects it to be left out.
            var com5 = admin.PollPorts.NewPollPort("COM5");
            com5.PollService = com3.PollService;
            await com5.SaveAsync();
            await NewPort("COM4", "tok-south");
            var model = admin.Equipment.NewEquipmentModel("ТВ-7");
            await model.SaveAsync();
            // Serial 700700 is the serial the clock event below reports. Through point.Device the
            // server is expected to map that event to this measure point.
            var device = admin.Equipment.NewEquipment(model, "700700");
            await device.SaveAsync();
            var node = admin.Nodes.NewNode("Котельная 24");
            var connection = node.PollConnections.CreateNew(CommunicationLink.Direct, "Прямое подключение");
            connection.PollPortId = com3.Id;
            node.PollConnections.Add(connection);
            await node.SaveAsync();
            // The node is reloaded with its connections so that the saved connection's Id is
            // known. Single() fails unless there is exactly one.
            node = await admin.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.PollConnections);
            var point = node.NewMeasurePoint("Отопление", SystemType.Heat);
            point.Device = device;
            point.AutoPoll.Add(new AutoPoll { PollConnectionId = node.PollConnections.Single().Id, RequestedDataMask = DeviceDataType.Current, MaxAttempts = 1 });
            await point.SaveAsync();
            // The single AutoPoll entry is expected to produce exactly one poll task for the node.
            var task = (await admin.Poll.GetNodePollTaskList(node.Id)).Single();
            await task.StartAsync();
            // The second start adds a second session. The check ordered by Id expects the
            // first-listed session, the only one closed below, to have the lower Id, and the other
            // to stay open.
            await task.StartAsync();
            var session = (await admin.PollSessions.GetListByTaskId(task.Id)).First();

            // The checks keep only these texts from the log, so any other lines the server writes
            // are ignored.
            var said = new[] { "Соединение с прибором", "Чтение текущих" };
            var client = new PollServiceClient(admin);
            // Asks by token tok-north and requested port COM5. Me, the port list and
            // RequestedPortId are checked below.
            var mine = await client.GetMyPollPorts("tok-north", com5.Id);
            await client.ActivatePollPort(com3.Id);
            await client.LogPollMessages(said.Select(m =>
                new Models.PollSessionLogMessage { DateTime = DateTime.Now, Importance = Importance.Info, Message = m, PollSessionId = session.Id }).ToArray());
            // One current record dated today 09:00 with T_in 71.5 and M_in 12.25. The later query
            // from today to tomorrow covers that time. Totals is an empty array rather than null.
            await client.SaveCurrentData(session.Id, new SaveCurrentsRequestParameters
            {
                Consumption = new[] { new MeasurePointPollDataObject { MeasurePointId = point.Id, DataType = DeviceDataType.Current, Date = DateTime.Today.AddHours(9),
                    Values = new[] { new PollParameterValueObject(DataParameter.T_in, 71.5), new PollParameterValueObject(DataParameter.M_in, 12.25) } } },
                Totals = new MeasurePointPollDataObject[0]
            });
            // The device clock is one hour behind local time, so TimeDifference should be about
            // -3600 s. The check allows ±10 s (-3610..-3590).
            await client.RaisePollEvent(new DeviceDateTimeReadEventArgs { EventCode = PollEventCode.DeviceDateTimeInfo, PollSessionId = session.Id, EquipmentId = device.Id,
                SerialNumber = "700700", DeviceDateTime = DateTime.Now.AddHours(-1), LocalDateTime = DateTime.Now });
            await client.ClosePollSession(session.Id, new ClosePollSessionRequestParameters { ResultCode = PollError.CONN_OPEN_PORT });
            // Polls every 100 ms for at most 100 rounds (10 s) until both logged texts and the
            // clock event have arrived. It never fails by itself, and the assertions report
            // anything that is missing.
            for (int i = 0; i < 100 && (lines.Count(l => said.Contains(l.LogRecord.Message)) < 2 || !clock.Task.IsCompleted); i++) { await Task.Delay(100); }

            var port = await viewer.PollPorts.GetByIdAsync(com3.Id);
            var sessions = await viewer.PollSessions.GetListByTaskId(task.Id);
            var log = await viewer.PollSessions.GetLogByIdAsync(session.Id);
            var data = (await viewer.MeasurePoints.GetByIdAsync(point.Id)).Data;
            var current = await data.GetConsumptionAsync(DateTime.Today, DateTime.Today.AddDays(1), DeviceDataType.Current);
            var last = await data.GetLastConsumptionAsync();

            Assert.Equal(com3.PollService.Id, mine.Me.Id);
            Assert.Equal(new[] { "COM3", "COM5" }, mine.PollPortList.Select(p => p.Title).OrderBy(t => t));
            Assert.Equal(com5.Id, mine.RequestedPortId);
            Assert.True(port.IsActivated);
            // Compares only this session's lines, in arrival order, with the logged texts.
            Assert.Equal(said, lines.Where(l => l.PollSessionId == session.Id).Select(l => l.LogRecord.Message).Where(said.Contains));
            Assert.Equal(said, log.Select(l => l.Message).Where(said.Contains));
            Assert.Equal(PollError.CONN_OPEN_PORT, sessions.Single(s => s.Id == session.Id).ResultCode);
            Assert.Equal(new[] { true, false }, sessions.OrderBy(s => s.Id).Select(s => s.EndDateTime.HasValue));
            Assert.Equal(71.5, current.Single().GetValue(DataParameter.T_in));
            Assert.Equal(12.25, last.M_in);
            Assert.Equal(new[] { point.Id }, clock.Task.Result.MeasurePointIds);
            Assert.InRange(clock.Task.Result.TimeDifference, -3610, -3590);
            // The server time reported to the client must be within 90 minutes of the local clock.
            Assert.Equal(DateTime.Now, client.ServerNow, TimeSpan.FromMinutes(90));
            watcher.Dispose();
            await viewer.DisconnectAsync();
            await admin.DisconnectAsync();
        }
    }
}
