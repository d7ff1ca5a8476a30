/*
 * Checks equipment through the SDK over connections from the class fixture. One test saves a model
 * with a modification, saves equipment of that model, edits and resaves the model, and reads all
 * of it back. The other finds measure points by the device attached to them. Each test disconnects
 * at the end.
 */
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkEquipmentTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkEquipmentTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task EquipmentModelAndEquipment_AreSavedAndReadBack()
        {
            var server = await _standIn.ConnectAsync();
            var model = server.Equipment.NewEquipmentModel("ВКТ-7");
            // The modification is added before the first save, so it is stored together with the
            // model.
            model.Modifications.Add(new EquipmentModelModification(server) { Title = "ВКТ-7М" });
            await model.SaveAsync();
            var equipment = server.Equipment.NewEquipment(model, "100500");
            await equipment.SaveAsync();
            // The second save of the same model changes its title and StateRegisterTitle. The
            // reads below expect these new values while the modification is kept.
            model.Title = "ВКТ-7 (исп. 2)";
            model.StateRegisterTitle = "Пломба";
            await model.SaveAsync();
            // A node whose point has no device adds no equipment, so the equipment list should
            // still hold one item.
            var node = server.Nodes.NewNode("Котельная без прибора");
            await node.SaveAsync();
            await node.NewMeasurePoint("Отопление", SystemType.Heat).SaveAsync();

            var models = await server.Equipment.GetModelListAsync();
            var read = await server.Equipment.GetByIdAsync(equipment.Id);
            var list = await server.Equipment.GetListAsync();

            Assert.Equal("ВКТ-7 (исп. 2)", models.Single().Title);
            Assert.Equal("ВКТ-7М", models.Single().Modifications.Single().Title);
            Assert.Equal("Пломба", models.Single().StateRegisterTitle);
            Assert.Equal("100500", read.SerialNumber);
            Assert.Equal(model.Id, read.Model.Id);
            Assert.Equal(equipment.Id, list.Single().Id);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task MeasurePoints_AreListedByTheirDevice()
        {
            var server = await _standIn.ConnectAsync();
            var model = server.Equipment.NewEquipmentModel("ТВ-7");
            await model.SaveAsync();
            var device = server.Equipment.NewEquipment(model, "700701");
            await device.SaveAsync();
            var node = server.Nodes.NewNode("Котельная с прибором");
            await node.SaveAsync();
            var point = node.NewMeasurePoint("Отопление", SystemType.Heat);
            // The device is set before the point is saved, so the link is stored with it.
            point.Device = device;
            await point.SaveAsync();
            // A second point without a device, which GetListByDeviceAsync must leave out.
            await node.NewMeasurePoint("ГВС", SystemType.HotWater).SaveAsync();

            var points = await server.MeasurePoints.GetListByDeviceAsync(device.Id);

            Assert.Equal(point.Id, points.Single().Id);
            await server.DisconnectAsync();
        }
    }
}
