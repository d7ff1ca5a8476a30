/*
 * Adds a second territory beside the existing one named Город and stores outdoor temperatures for
 * both. It then reads all readings, deletes one day for the city, and reads them again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Data;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkOutdoorTemperatureTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkOutdoorTemperatureTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task OutdoorTemperatures_OfTwoTerritories_AreReadAndOneDayDeleted()
        {
            var server = await _standIn.ConnectAsync();
            var suburb = server.Territories.NewTerritory("Поселок", server.TimeZones.Local);
            await suburb.SaveAsync();
            // The city territory is expected to exist already in the fixture's data.
            var city = (await server.Territories.GetListAsync()).Single(t => t.Name == "Город");
            var day = new DateTime(2026, 1, 20);
            await server.OutdoorTemperature.SetAsync(new[]
            {
                new OutdoorTemperatureRecord(day, city) { Value = -12 },
                new OutdoorTemperatureRecord(day.AddDays(1), city) { Value = -15 },
                new OutdoorTemperatureRecord(day, suburb) { Value = -14 }
            });

            var read = await server.OutdoorTemperature.GetAsync();
            // Deletes only the first day, and only for the city; the suburb's reading for that
            // same day stays.
            await server.OutdoorTemperature.DeleteAsync(city.Id, new[] { day });
            var left = await server.OutdoorTemperature.GetAsync();

            // Filtering by city id leaves the two city values, which are expected in date order.
            Assert.Equal(new float[] { -12, -15 }, read.Where(t => t.Territory.Id == city.Id).Select(t => t.Value));
            Assert.Equal("Поселок", read.Single(t => t.Value == -14).Territory.Name);
            // The city's second day and the suburb's first day remain, and the later date is
            // expected to come first.
            Assert.Equal(new[] { day.AddDays(1), day }, left.Select(t => t.Date));
            await server.DisconnectAsync();
        }
    }
}
