/*
 * Covers poll monitoring through the SDK. GPRS statistics list only equipment whose model is a
 * communication device, and a GprsStatisticsChangesMonitor raises Changed when the poll service
 * reports one controller online. Poll statistics count the sessions of a started poll task. Port
 * queries return only enabled ports of a link type. Summary-currents parameters are read back in
 * the order they were set. The GPRS test must create the monitor, read the statistics and pass
 * them to SetWatchedList before it asks the poll service for the online change.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Poll;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkPollMonitoringTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkPollMonitoringTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task GprsStatistics_ListCommDevices_AndAControllerReportedOnline()
        {
            var server = await _standIn.ConnectAsync();
            var changed = new TaskCompletionSource<EquipmentView>();
            var monitor = new GprsStatisticsChangesMonitor(server);
            // TrySetResult keeps only the first changed entity, since the loop below may cause
            // several changes.
            monitor.Changed += (sender, e) => changed.TrySetResult(e.Entity);
            var modem = server.Equipment.NewEquipmentModel("Модем GPRS");
            // Only this model is a communication device. The gauge model's equipment is expected
            // to be absent from the comm-device statistics.
            modem.Capabilities = EquipmentCapabilities.CommunicationDevice;
            modem.SupportedCommLinks = CommunicationLink.Gsm | CommunicationLink.Gprs;
            await modem.SaveAsync();
            var meter = server.Equipment.NewEquipmentModel("Теплосчетчик");
            meter.Capabilities = EquipmentCapabilities.Gauge;
            await meter.SaveAsync();
            foreach (var number in new[] { "GPRS-1", "GPRS-2" })
            {
                var controller = server.Equipment.NewEquipment(modem, number);
                // The identifier equals the serial number, so the online request for "GPRS-2"
                // below finds this controller.
                controller.CommDevice.Identifier = number;
                await controller.SaveAsync();
            }
            await server.Equipment.NewEquipment(meter, "555").SaveAsync();

            var statistics = await server.Equipment.GetCommDevicesStatisticsAsync();
            // The monitor watches the list read just above. It has to be set before the online
            // change is sent.
            monitor.SetWatchedList(statistics);
            DeviceOnlineChangedResponseParameters answer = null;
            // Подписка уходит на сервер асинхронно: служба опроса повторяет сообщение, пока монитор его не получит.
            for (int attempt = 0; attempt < 20 && !changed.Task.IsCompleted; attempt++)
            {
                answer = await new PollServiceClient(server).SetDeviceOnline(new DeviceOnlineChangedRequestParameters { IsOnline = true, GprsIdentifier = "GPRS-2" });
                await Task.WhenAny(changed.Task, Task.Delay(TimeSpan.FromSeconds(1)));
            }
            // Single expects exactly one comm device to be online afterwards.
            var online = (await server.Equipment.GetCommDevicesStatisticsAsync()).Single(x => x.Equipment.CommDevice.IsOnline);

            Assert.Equal(new[] { "GPRS-1", "GPRS-2" }, statistics.Select(x => x.Equipment.SerialNumber));
            Assert.True(answer.Found);
            Assert.Equal("GPRS-2", online.Equipment.SerialNumber);
            Assert.True(changed.Task.IsCompleted);
            Assert.Equal("GPRS-2", changed.Task.Result.SerialNumber);
            monitor.Dispose();
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task EquipmentPollStatistics_CountTheSessionsOfAStartedPollTask()
        {
            var server = await _standIn.ConnectAsync();
            var model = server.Equipment.NewEquipmentModel("ВКТ-9");
            await model.SaveAsync();
            var meter = server.Equipment.NewEquipment(model, "9009");
            await meter.SaveAsync();
            var node = server.Nodes.NewNode("Котельная 9");
            // A direct connection carrying the meter is added to the node before the node is
            // saved, so both are stored together.
            var connection = node.PollConnections.CreateNew(CommunicationLink.Direct, "Прямое подключение");
            connection.SetEquipmentList(new[] { meter });
            node.PollConnections.Add(connection);
            await node.SaveAsync();
            // Reloaded with PollConnections so the connection carries the server Id that AutoPoll
            // refers to below.
            node = await server.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.PollConnections);
            var point = node.NewMeasurePoint("Отопление", SystemType.Heat);
            // One attempt for daily data, so a started task should produce a single session.
            point.AutoPoll.Add(new AutoPoll { PollConnectionId = node.PollConnections.Single().Id, RequestedDataMask = DeviceDataType.Day, MaxAttempts = 1 });
            await point.SaveAsync();
            // Starts the only poll task of the node.
            await (await server.Poll.GetNodePollTaskList(node.Id)).Single().StartAsync();

            var statistics = (await server.Equipment.GetPollStatisticsAsync()).Single();

            Assert.Equal("9009", statistics.Equipment.SerialNumber);
            Assert.Equal(1, statistics.Statistics.SessionCount);
            // The one session is expected to count as failed, giving 100 percent.
            Assert.Equal(100, statistics.Statistics.PollErrorPercentage);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task EnabledPortsOfALinkType_LeaveDisabledPortsOut()
        {
            var server = await _standIn.ConnectAsync();
            var service = server.PollPorts.NewPollService("Служба опроса GSM");
            service.IpAddress = System.Net.IPAddress.Loopback;
            await service.SaveAsync();
            // Both ports are GSM ports on the same service, and only COM7 is enabled.
            foreach (var (title, enabled) in new[] { ("COM7", true), ("COM8", false) })
            {
                var port = server.PollPorts.NewPollPort(title);
                port.PollService = service;
                port.CommLinkType = CommunicationLink.Gsm;
                port.IsEnabled = enabled;
                await port.SaveAsync();
            }

            var ports = await server.PollPorts.GetEnabledPortsAsync(CommunicationLink.Gsm);

            Assert.Equal("COM7", ports.Single().Title);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task SummaryCurrentsMonitorParameters_AreSetAndReadBack()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("ЦТП 3");
            await node.SaveAsync();
            // Both points are created with SystemType.Heat, whatever their titles.
            var points = new[] { "Отопление ЦТП", "ГВС ЦТП" }.Select(title => node.NewMeasurePoint(title, SystemType.Heat)).ToArray();
            foreach (var point in points)
            {
                await point.SaveAsync();
            }

            // The order of the Ids passed here is the order expected when they are read back.
            await server.SummaryCurrentsMonitor.SetParametersAsync(points.Select(p => p.Id).ToArray());
            var read = await server.SummaryCurrentsMonitor.GetParametersAsync();

            Assert.Equal(new[] { "Отопление ЦТП", "ГВС ЦТП" }, read.MeasurePointParameters.Select(p => p.MeasurePoint.Title));
            await server.DisconnectAsync();
        }
    }
}
