/*
 * Saves and lists reference entities through the SDK: suppliers, inspectors, territories, service
 * companies, houses and rooms. It also checks that editing a servicing status locally leaves the
 * stored title unchanged. Last, it checks that a custom attribute saved over the default
 * connection can be read over an "operator" connection, but not saved there.
 */
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkReferenceDataTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkReferenceDataTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task SuppliersInspectorsTerritoriesServiceCompaniesHousesAndRooms_AreSavedAndListed()
        {
            var server = await _standIn.ConnectAsync();
            var supplier = server.Suppliers.NewSupplier("Водоканал", SystemType.ColdWater);
            await supplier.SaveAsync();
            var inspector = server.Inspectors.NewInspector("Петров П. П.");
            // The inspector refers to the saved supplier, and reading it back is expected to bring
            // the supplier's title with it.
            inspector.Supplier = supplier;
            await inspector.SaveAsync();
            await server.Territories.NewTerritory("Пригород", server.TimeZones.Local).SaveAsync();
            await server.ServiceCompanies.NewServiceCompany("Сервис-Тепло").SaveAsync();
            var house = server.Communal.NewHouse("Дом 5", "ул. Мира, 5");
            await house.SaveAsync();
            // The room is made from the saved house.
            var room = house.NewRoom("Кв. 1");
            await room.SaveAsync();

            var suppliers = await server.Suppliers.GetListAsync();
            var territories = await server.Territories.GetListAsync();
            var companies = await server.ServiceCompanies.GetListAsync();
            var readHouse = await server.Communal.GetHouseByIdAsync(house.Id);
            var rooms = await server.Rooms.GetListAsync();
            var readInspector = await server.Inspectors.GetByIdAsync(inspector.Id);

            Assert.Equal("Водоканал", suppliers.Single().Title);
            // Contains is used here, so other territories in the list do not fail the test.
            Assert.Contains("Пригород", territories.Select(t => t.Name));
            Assert.Equal("Сервис-Тепло", companies.Single().Title);
            Assert.Equal("ул. Мира, 5", readHouse.Address);
            Assert.Equal("Кв. 1", rooms.Single().Title);
            Assert.Equal("Петров П. П.", readInspector.Name);
            Assert.Equal("Водоканал", readInspector.Supplier.Title);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task ServicingStatus_ChangedWithoutSaving_IsReadAsStored()
        {
            var server = await _standIn.ConnectAsync();
            // First needs at least one existing status, and this test creates none.
            var status = (await server.ServicingStatus.GetListAsync()).First();
            var title = status.Title;

            // Changed only in memory. Both reads below expect the stored title, so neither returns
            // this changed instance.
            status.Title = "На ремонте";

            Assert.Equal(title, (await server.ServicingStatus.GetListAsync()).Single(s => s.Id == status.Id).Title);
            Assert.Equal(title, (await server.ServicingStatus.GetByIdAsync(status.Id)).Title);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task CustomAttribute_IsSavedAndChangedByAdmin_AndRefusedToOperator()
        {
            var admin = await _standIn.ConnectAsync();
            // Saved once, then its Comment is changed and saved again, and the operator's read
            // below is expected to show that comment.
            var attribute = admin.CustomAttributes.NewCustomAttribute("Балансодержатель", "owner", "", AttributeEntities.Node);
            await attribute.SaveAsync();
            attribute.Comment = "Владелец узла";
            await attribute.SaveAsync();

            var operatorServer = await _standIn.ConnectAsync("operator", "operator");
            var read = await operatorServer.CustomAttributes.GetByIdAsync(attribute.Id);
            // The change is local until SaveAsync, which is expected to throw
            // PermissionDeniedException on this connection.
            read.Title = "Собственник";

            Assert.Equal("Владелец узла", read.Comment);
            await Assert.ThrowsAsync<PermissionDeniedException>(() => read.SaveAsync());
            await operatorServer.DisconnectAsync();
            await admin.DisconnectAsync();
        }
    }
}
