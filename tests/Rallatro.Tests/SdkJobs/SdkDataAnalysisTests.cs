/*
 * Exercises the SDK's analysis features over connections taken from the class fixture: incidents
 * and their change events, balance groups with their imbalance, and poll state split into periods.
 * Each test connects, builds and saves its own nodes and measure points, reads results back
 * through the SDK or its REST client, asserts, and disconnects. PollState and balance-group tests
 * get their data from PointWithDaysAsync, which stores one daily cold-water consumption record per
 * given day. The incident test opens a second connection as "operator" whose event handler
 * resolves two TaskCompletionSource objects, so that the events can be awaited with a time limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Http;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    /// <summary>
    /// xUnit creates one StandInFixture for all tests in this class and hands it to the
    /// constructor, so every test shares it.
    /// </summary>
    public class SdkDataAnalysisTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkDataAnalysisTests(StandInFixture standIn) { _standIn = standIn; }

        /// <summary>
        /// Creates a cold-water point on the node and saves it. It then writes one Day-type water
        /// record per (Day, Volume) tuple, with V_in set to the volume, using absolute pressure.
        /// For example, (day, 30) stores a single record of 30 on that day. With no tuples, an
        /// empty collection is written.
        /// </summary>
        private static async Task<MeasurePoint> PointWithDaysAsync(Node node, string title, params (DateTime Day, double Volume)[] days)
        {
            var point = node.NewMeasurePoint(title, SystemType.ColdWater);
            await point.SaveAsync();
            var consumption = new MeasurePointConsumptionRecordCollection(DeviceDataType.Day);
            consumption.AddRange(days.Select(d => new MeasurePointConsumptionRecordWater(d.Day) { V_in = d.Volume }));
            await point.Data.SetConsumptionAsync(consumption, new MeasurePointSetConsumptionOptions { PressureType = PressureType.Absolute });
            return point;
        }

        [Fact]
        public async Task Incidents_StoredOnTwoNodes_AreListedReadByIdAndClosed()
        {
            var server = await _standIn.ConnectAsync();
            var school = server.Nodes.NewNode("Школа 5");
            await school.SaveAsync();
            var gym = server.Nodes.NewNode("Спортзал 6");
            await gym.SaveAsync();
            var point = gym.NewMeasurePoint("Отопление спортзала", SystemType.Heat);
            await point.SaveAsync();
            // A second connection with other credentials only listens for incident events, so the
            // events come from changes made over the first connection.
            var watcher = await _standIn.ConnectAsync("operator", "operator");
            var created = new TaskCompletionSource<string>();
            var closing = new TaskCompletionSource<EntityOperationType>();
            // A New operation resolves created with the description. Any other operation on an
            // incident that is closed resolves closing with its operation type. TrySetResult keeps
            // the first value and ignores later events instead of throwing.
            watcher.Incidents.IncidentChanged += (sender, e) =>
            {
                if (e.Operation == EntityOperationType.New) { created.TrySetResult(e.Incident.Description); }
                else if (e.Incident?.IsClosed == true) { closing.TrySetResult(e.Operation); }
            };
            // Waits for the watcher's subscriptions before anything is posted, so the creation
            // events are not raised before the handler can receive them.
            await StandInFixture.SubscriptionsAcceptedAsync(watcher);
            // The incidents are posted straight to the REST route, not built as SDK objects.
            var route = ApiRouteBuilder.CreateDefault("Incidents").ToString();
            await server.RestClient.PostAsync(route, new Models.Incident { NodeId = school.Id, IncidentType = IncidentType.FlowGreaterThanMax,
                Importance = IncidentImportance.Warning, StartDate = new DateTime(2026, 3, 1), Description = "Расход выше максимального" });
            // Only this incident is tied to a measure point, so the point's active list should
            // hold it alone, while the school's list holds the other one.
            await server.RestClient.PostAsync(route, new Models.Incident { NodeId = gym.Id, MeasurePointId = point.Id, IncidentType = IncidentType.FlowLessThanMin,
                Importance = IncidentImportance.Critical, StartDate = new DateTime(2026, 3, 2), Description = "Расход ниже минимального" });

            var ofSchool = await school.GetActiveIncidents();
            // Single throws unless the point has exactly one active incident.
            var ofPoint = (await point.GetActiveIncidents()).Single();
            await ofPoint.CloseAsync();
            var closed = await server.Incidents.GetByIdAsync(ofPoint.Id);
            // Read after the close, so the active list is expected to hold only the school's
            // incident.
            var active = await server.Incidents.GetListNewAsync();

            Assert.Equal("Расход выше максимального", ofSchool.Single().Description);
            Assert.Equal(SystemType.Heat, ofPoint.MeasurePointSystemType);
            Assert.True(closed.IsClosed);
            // Closing is expected to add exactly one log entry.
            Assert.Single(closed.Log);
            Assert.Equal(new[] { ofSchool.Single().Id }, active.Select(i => i.Id));
            // Waits at most ten seconds for both events. WhenAny does not throw on timeout, so a
            // missing event shows up in the assertion below.
            await Task.WhenAny(Task.WhenAll(created.Task, closing.Task), Task.Delay(TimeSpan.FromSeconds(10)));
            Assert.True(created.Task.IsCompleted && closing.Task.IsCompleted);
            Assert.Equal("Расход выше максимального", created.Task.Result);
            // Closing is expected to arrive as an Updated operation on an incident whose IsClosed
            // is true.
            Assert.Equal(EntityOperationType.Updated, closing.Task.Result);
            await watcher.DisconnectAsync();
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task BalanceGroup_WithAHeadAndTwoChildPoints_IsListedWithItsImbalance()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Квартал 4");
            await node.SaveAsync();
            var day = new DateTime(2026, 2, 1);
            var group = server.BalanceGroups.NewBalanceGroup("Квартал 4");
            // The head records 30 on the day, and the two children record 12 and 15.
            group.HeadMeasurePoints.Add(await PointWithDaysAsync(node, "Ввод квартала", (day, 30)));
            group.ChildMeasurePoints.Add(await PointWithDaysAsync(node, "Дом 4а", (day, 12)));
            group.ChildMeasurePoints.Add(await PointWithDaysAsync(node, "Дом 4б", (day, 15)));
            await group.SaveAsync();

            var read = (await server.BalanceGroups.GetListAsync()).Single();
            // The range from day to day plus one covers the single stored day.
            var data = await read.GetDataAsync(DeviceDataType.Day, day, day.AddDays(1));

            Assert.Equal(new[] { "Дом 4а", "Дом 4б" }, read.ChildMeasurePoints.Select(p => p.Title));
            // Children sum: 12 + 15 = 27.
            Assert.Equal(27, data.TotalGroupConsumption.Balance.ColdWaterV);
            // Imbalance is head minus children: 30 − 27 = 3.
            Assert.Equal(3, data.Imbalance.ColdWaterV);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task PollState_OfAPointWithStoredDaysAndAGap_IsReadInPeriods()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Дом 8");
            await node.SaveAsync();
            var day = new DateTime(2026, 4, 1);
            // Data is stored for days 0, 1 and 3 only. Day 2 is a gap, and day 4 has nothing.
            var point = await PointWithDaysAsync(node, "ХВС дома 8", (day, 1), (day.AddDays(1), 1), (day.AddDays(3), 1));
            // This point has data on all five days, from day to day plus four.
            var polled = await PointWithDaysAsync(node, "ХВС дома 8, кв. 1", Enumerable.Range(0, 5).Select(i => (day.AddDays(i), 1.0)).ToArray());
            var neighbour = server.Nodes.NewNode("Дом 9");
            await neighbour.SaveAsync();
            // This point sits on another node, which the group below leaves out.
            var outside = await PointWithDaysAsync(neighbour, "ХВС дома 9", (day, 1));
            var group = server.NodeGroups.NewNodeGroup("Дом 8", "");
            // The group holds only the first node, so a group-filtered query should skip the
            // neighbour's point.
            group.Nodes = new[] { node.Id };
            await group.SaveAsync();

            var state = await server.PollState.GetPollStateInfoAsync(day, day.AddDays(4), DeviceDataType.Day);
            state.MeasurePointsPollState.TryGetValue(point.Id, out var info);
            state.MeasurePointsPollState.TryGetValue(polled.Id, out var polledInfo);
            var status = await point.Data.GetDataStatusAsync(DeviceDataType.Day, day, day.AddDays(4));
            var groupState = await server.PollState.GetPollStateInfoAsync(day, day.AddDays(4), DeviceDataType.Day, group.Id);

            // Days 0–1 form one Valid period, day 2 is None, day 3 is Valid and day 4 is None,
            // giving the lengths 2, 1, 1 and 1 checked next.
            Assert.Equal("Valid None Valid None", string.Join(" ", info.PollPeriods.Select(p => p.DataStatus)));
            Assert.Equal(new[] { 2, 1, 1, 1 }, info.PollPeriods.Select(p => p.Length));
            // Any None period is expected to mark the point as a problem, while the fully stored
            // point is not.
            Assert.True(info.IsProblem);
            Assert.False(polledInfo.IsProblem);
            // A new status entry starts wherever the status changes: on day, day plus two, day
            // plus three and day plus four.
            Assert.Equal(new[] { day, day.AddDays(2), day.AddDays(3), day.AddDays(4) }, status.DayDataStatus.Select(s => s.StartDate));
            Assert.True(state.MeasurePointsPollState.TryGetValue(outside.Id, out _));
            Assert.True(groupState.MeasurePointsPollState.TryGetValue(polled.Id, out _));
            Assert.False(groupState.MeasurePointsPollState.TryGetValue(outside.Id, out _));
            await server.DisconnectAsync();
        }
    }
}
