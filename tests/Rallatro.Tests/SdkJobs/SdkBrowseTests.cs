/*
 * Exercises the client end to end against a connection from StandInFixture. Each test creates
 * nodes, measure points, groups, files, readings or equipment, saves them, and then reads them
 * back through list, state, form-data, data and totals calls. Every test opens its own connection
 * and disconnects at the end. Objects are saved before their Id is used, because the reads and
 * links depend on stored ids.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Http.Core;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkBrowseTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkBrowseTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task NodeGroupsNodesAndMeasurePoints_AreReadBackWithState()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Котельная 1", "ул. Ленина, 1");
            await node.SaveAsync();
            var point = node.NewMeasurePoint("Ввод ХВС", SystemType.ColdWater);
            await point.SaveAsync();
            var group = server.NodeGroups.NewNodeGroup("Котельные", "");
            // The node must already be saved so node.Id is a stored id the group can reference.
            group.Nodes = new[] { node.Id };
            await group.SaveAsync();

            var groups = await server.NodeGroups.GetListAsync();
            // Single fails if another test on the shared fixture adds a group with the same title,
            // and also fails unless the group holds exactly one node.
            var nodes = await server.Nodes.GetListAsync(groups.Single(g => g.Title == "Котельные").Id);
            var points = await server.MeasurePoints.GetListByNodeAsync(nodes.Single().Id);
            // The node state is read through the server, the point state through the point itself,
            // and the bulk calls must include both ids.
            var nodeState = await server.GetNodeDetailedState(node.Id);
            var pointState = await points.Single().GetDetailedState();
            var nodeStates = await server.Nodes.GetDetailedStates();
            var pointStates = await server.MeasurePoints.GetDetailedStates();

            Assert.Equal("ул. Ленина, 1", nodes.Single().Address);
            Assert.Equal("Ввод ХВС", points.Single().Title);
            Assert.Equal(node.Id, nodeState.Id);
            Assert.NotNull(pointState);
            Assert.Contains(nodeStates, s => s.Id == node.Id);
            Assert.Contains(pointStates, s => s.Id == point.Id);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task NodePropertyForms_NewViewAndEdit_ShowTheStoredNodeAndItsFiles()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Котельная 3", "ул. Мира, 3");
            await node.SaveAsync();
            // Attaches a three-byte file to the saved node so the edit form below has exactly one
            // file to return.
            await node.CreateNodeFileAsync("схема.txt", true, new DateTime(2026, 1, 5), null, new MemoryStream(new byte[] { 1, 2, 3 }));

            var newForm = await server.RestClient.GetNewNodePropertyFormData();
            var view = await server.RestClient.GetExistingNodeViewPropertyFormData(node.Id);
            var edit = await server.RestClient.GetExistingNodeEditPropertyFormData(node.Id);

            // The form for a new node carries no node and no files.
            Assert.Null(newForm.Node);
            Assert.Empty(newForm.Files);
            Assert.Equal("ул. Мира, 3", view.Node.Address);
            // The tuple compares the node id and the single file name in one assertion.
            Assert.Equal((node.Id, "схема.txt"), (edit.Node.Id, edit.Files.Single().File.FileName));
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task MeasurePointData_WrittenThenRead_ConsumptionTotalsAndLastData()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Дом 2");
            await node.SaveAsync();
            var point = node.NewMeasurePoint("ХВС", SystemType.ColdWater);
            await point.SaveAsync();
            var day = new DateTime(2026, 1, 10);
            var consumption = new MeasurePointConsumptionRecordCollection(DeviceDataType.Day)
            {
                new MeasurePointConsumptionRecordWater(day) { M_in = 12.5 },
                new MeasurePointConsumptionRecordWater(day.AddDays(1)) { M_in = 13.5 }
            };
            // The totals record is dated two days after the first consumption day, so it sits
            // inside the read window and marks the Totals archive end.
            var totals = new MeasurePointTotalsRecordCollection { new MeasurePointTotalsRecordWater(day.AddDays(2)) { V_in = 1000 } };

            await point.Data.SetConsumptionAsync(consumption, new MeasurePointSetConsumptionOptions { PressureType = PressureType.Absolute });
            await point.Data.SetTotalsAsync(totals, new MeasurePointSetTotalsOptions());
            // The window from day to day+3 covers both daily records.
            var read = await point.Data.GetConsumptionAsync(day, day.AddDays(3), DeviceDataType.Day);
            var readTotals = await point.Data.GetTotalsAsync(day, day.AddDays(3));
            var last = await server.Data.GetLastTotalsAsync(new[] { point.Id });
            var lastConsumption = await point.Data.GetLastConsumptionAsync(null);
            var archives = (await point.Data.GetConsumptionDataInfoAsync()).Archives;

            Assert.Equal(new double?[] { 12.5, 13.5 }, read.Cast<MeasurePointConsumptionRecordWater>().Select(r => r.M_in));
            Assert.Equal(1000, readTotals.Cast<MeasurePointTotalsRecordWater>().Single().V_in);
            Assert.Equal(point.Id, last.Totals.Single().MeasurePointId);
            // The latest consumption record is the second one, dated day+1.
            Assert.Equal(day.AddDays(1), lastConsumption.DateTime);
            // The Day archive spans exactly the two written days.
            Assert.Equal(new DateTime?[] { day, day.AddDays(1) }, new[] { archives[DeviceDataType.Day].FirstDate, archives[DeviceDataType.Day].LastDate });
            Assert.Equal(day.AddDays(2), archives[DeviceDataType.Totals].LastDate);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task HeatPointData_TemperatureChart_FollowsNodeContractTemperatures()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Дом 3");
            // These limits come back as NormT1, NormT2 and NormToutdoor in the chart.
            node.ContractTemperature.MaxTemp = 95;
            node.ContractTemperature.MinTemp = 70;
            node.ContractTemperature.MinOutdoorTemp = -25;
            // Two schedule points: at -25 outdoor the supply is 95 and the return 70; at 5 outdoor
            // the supply is 55 and the return 40.
            node.ContractTemperature.Records.Add(new ContractTemperatureRecord { T_outdoor = -25, T_in = 95, T_out = 70 });
            node.ContractTemperature.Records.Add(new ContractTemperatureRecord { T_outdoor = 5, T_in = 55, T_out = 40 });
            await node.SaveAsync();
            var point = node.NewMeasurePoint("Отопление", SystemType.Heat);
            await point.SaveAsync();
            var day = new DateTime(2026, 1, 12);
            await point.Data.SetConsumptionAsync(new MeasurePointConsumptionRecordCollection(DeviceDataType.Day)
            {
                new MeasurePointConsumptionRecordWater(day) { T_in = 90, T_out = 55, T_outdoor = -10 }
            }, new MeasurePointSetConsumptionOptions { PressureType = PressureType.Absolute });

            var chart = await node.GetTemperatureChartDataAsync(DeviceDataType.Day, day, day);

            Assert.Equal(point.Id, chart.MeasurePoint.Id);
            Assert.Equal(new float[] { 95, 70, -25 }, new[] { chart.NormT1, chart.NormT2, chart.NormToutdoor });
            // The expected 75 matches linear interpolation. An outdoor -10 lies halfway between
            // -25 and 5, so the result is 95 + 0.5×(55−95) = 75. The delta of 15 is the measured
            // T_in 90 minus 75.
            Assert.Equal(75, chart.Data.Single().T_in_calc);
            Assert.Equal(15, chart.Data.Single().T_in_delta);
            // The ContractTemperature flag is passed so the reloaded node includes its schedule
            // records, which are then edited and saved.
            var read = await server.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.ContractTemperature);
            read.ContractTemperature.Records.RemoveAt(1);
            await read.SaveAsync();
            // After removing the second record and saving, a fresh read must return just one
            // record.
            Assert.Single((await server.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.ContractTemperature)).ContractTemperature.Records);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task CounterTotals_TwoSet_ReadForThePeriod()
        {
            var server = await _standIn.ConnectAsync();
            var model = server.Equipment.NewEquipmentModel("ВСХ-15");
            model.Capabilities = EquipmentCapabilities.Gauge;
            model.IsFlowSensor = true;
            await model.SaveAsync();
            var counter = server.Equipment.NewEquipment(model, "15-0042");
            // The model is saved first because the counter is created from it.
            await counter.SaveAsync();

            await counter.SetTotalsAsync(120.5);
            // The second call also sets a second value, 3, which appears as EndTotals.Value2.
            await counter.SetTotalsAsync(121.5, 3);
            // The window of one hour either side of now expects both writes in a single period.
            // StartTotals holds the first value and EndTotals the last.
            var month = (await counter.GetTotalsAsync(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1))).Single();

            Assert.Equal(120.5, month.StartTotals.Value1);
            Assert.Equal(121.5, month.EndTotals.Value1);
            Assert.Equal(3, month.EndTotals.Value2);
            await server.DisconnectAsync();
        }
    }
}
