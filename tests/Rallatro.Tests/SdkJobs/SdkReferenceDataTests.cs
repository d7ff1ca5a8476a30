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
        public async Task SuppliersTerritoriesServiceCompaniesHousesAndRooms_AreSavedAndListed()
        {
            var server = await _standIn.ConnectAsync();
            await server.Suppliers.NewSupplier("Водоканал", SystemType.ColdWater).SaveAsync();
            await server.Territories.NewTerritory("Пригород", server.TimeZones.Local).SaveAsync();
            await server.ServiceCompanies.NewServiceCompany("Сервис-Тепло").SaveAsync();
            var house = server.Communal.NewHouse("Дом 5", "ул. Мира, 5");
            await house.SaveAsync();
            var room = house.NewRoom("Кв. 1");
            await room.SaveAsync();

            var suppliers = await server.Suppliers.GetListAsync();
            var territories = await server.Territories.GetListAsync();
            var companies = await server.ServiceCompanies.GetListAsync();
            var readHouse = await server.Communal.GetHouseByIdAsync(house.Id);
            var rooms = await server.Rooms.GetListAsync();

            Assert.Equal("Водоканал", suppliers.Single().Title);
            Assert.Contains("Пригород", territories.Select(t => t.Name));
            Assert.Equal("Сервис-Тепло", companies.Single().Title);
            Assert.Equal("ул. Мира, 5", readHouse.Address);
            Assert.Equal("Кв. 1", rooms.Single().Title);
            await server.DisconnectAsync();
        }
    }
}
