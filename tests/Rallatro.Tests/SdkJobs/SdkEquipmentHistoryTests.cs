/*
 * Binds two meters of one model to a node and checks that the node's equipment history lists both
 * installations until ClearEquipmentHistory empties it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkEquipmentHistoryTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkEquipmentHistoryTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task TwoMetersBoundToNode_AreInItsEquipmentHistory_UntilCleared()
        {
            var server = await _standIn.ConnectAsync();
            var model = server.Equipment.NewEquipmentModel("СВК-15");
            await model.SaveAsync();
            var first = server.Equipment.NewEquipment(model, "1001");
            await first.SaveAsync();
            var second = server.Equipment.NewEquipment(model, "1002");
            await second.SaveAsync();
            var node = server.Nodes.NewNode("Дом 11");
            // The node is saved empty first, and the equipment is bound by the second save.
            await node.SaveAsync();
            node.Equipment.Add(first);
            node.Equipment.Add(second);
            await node.SaveAsync();

            // A window from yesterday to two days ahead surrounds today's installations.
            var history = await node.GetEquipmentHistory(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(2));
            await node.ClearEquipmentHistory();
            var cleared = await node.GetEquipmentHistory(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(2));

            // The serials are expected in the order they were added to the node.
            Assert.Equal(new[] { "1001", "1002" }, history.Select(h => h.SerialNumber));
            Assert.All(history, h => Assert.Equal(EquipmentHistoryAction.InstalledToNode, h.Action));
            Assert.Equal("СВК-15", history.First().Model.Title);
            Assert.Empty(cleared);
            await server.DisconnectAsync();
        }
    }
}
