/*
 * Tests how DataSaver.Save treats day records for a hot-water measure point whose first day,
 * Stored, already holds M_in = 1. Each test seeds that point through the server's REST API and
 * then saves two days. It reads back the stored masses to check whether the existing day was
 * skipped or, with OverwriteExistingRecords, replaced.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Networking;
using Rallatro.Plugins.AswegaAdapter;
using Xunit;

namespace Rallatro.Tests.Aswega
{
    public class DataSaverTests : IDisposable
    {
        readonly StandInServer standIn = new StandInServer();
        readonly RallatroServer server = new RallatroServer();

        static readonly DateTime Stored = new DateTime(2024, 3, 15);

        public void Dispose()
        {
            server.Dispose();
            standIn.Dispose();
        }

        async Task<int> Post(ApiRouteBuilder route, object body)
        {
            var result = await server.RestClient.PostAsync<JObject>(route.ToString(), JObject.FromObject(body));
            return (int)result["Id"];
        }

        /// <summary>
        /// Точка учета ГВС, за первые сутки которой на сервере уже сохранено M_in = 1.
        /// </summary>
        async Task<MeasurePoint> SeedPointWithStoredDay()
        {
            await server.ConnectAsync(standIn.Address, new BasicAuthenticationInfo("admin", "admin"));
            int status = await Post(ApiRouteBuilder.CreateDefault("Core/ServicingStatuses"), new { Title = "Обслуживается" });
            int node = await Post(ApiRouteBuilder.CreateDefault("Core/Nodes"), new { Node = new { Title = "Дом 1", Type = "Node" } });
            // The status and node ids from the two posts above are used here, so those posts must
            // run first.
            int id = await Post(ApiRouteBuilder.CreateDefault("Core/MeasurePoints"), new { MeasurePoint = new { Title = "ГВС", NodeId = node, SystemType = "HotWater", ServicingStatusId = status, SelectedParamsList = new[] { "M_in", "T_in" } } });
            var point = await server.MeasurePoints.GetByIdAsync(id);
            // Days(1.0) stores one record on Stored with M_in 1 and T_in 60; this is the day the
            // tests collide with.
            point.Data.SetConsumption(Days(1.0), new MeasurePointSetConsumptionOptions { PressureType = PressureType.Absolute, ElectricDataKind = ElectricDataKind.Real });
            return point;
        }

        /// <summary>
        /// Record i falls on Stored plus i days, with T_in 60 + i. For example, Days(5.0, 7.0)
        /// gives Stored (5, 60) and Stored+1 (7, 61).
        /// </summary>
        static MeasurePointConsumptionRecordCollection Days(params double[] mass)
        {
            var days = new MeasurePointConsumptionRecordCollection(DeviceDataType.Day);
            for (int i = 0; i < mass.Length; i++)
                days.Add(new MeasurePointConsumptionRecordWater(Stored.AddDays(i)) { M_in = mass[i], T_in = 60 + i });
            return days;
        }

        /// <summary>
        /// The range covers five days, but only days actually stored come back, so the array length
        /// equals the stored day count.
        /// </summary>
        double?[] StoredMass(MeasurePoint point) =>
            point.Data.GetConsumption(Stored, Stored.AddDays(5), DeviceDataType.Day).Cast<MeasurePointConsumptionRecordWater>().Select(r => r.M_in).ToArray();

        [Fact]
        public async Task DaysAlreadyStoredAreSkipped()
        {
            var point = await SeedPointWithStoredDay();
            var consumption = Days(5.0, 7.0);

            // Save returns 2 even though one day is skipped. It also removes the skipped day from
            // the caller's collection, as the next assertion shows.
            int passed = new DataSaver().Save(point, new MeasurePointTotalsRecordCollection(), consumption);

            Assert.Equal(2, passed);
            Assert.Equal(new[] { Stored.AddDays(1) }, consumption.Select(r => r.DateTime));
            Assert.Equal(new double?[] { 1.0, 7.0 }, StoredMass(point));
        }

        [Fact]
        public async Task DaysAlreadyStoredAreReplacedWhenOverwriting()
        {
            var point = await SeedPointWithStoredDay();

            new DataSaver { OverwriteExistingRecords = true }.Save(point, new MeasurePointTotalsRecordCollection(), Days(5.0, 7.0));

            // Both days now carry the new masses, so the seeded 1.0 is gone.
            Assert.Equal(new double?[] { 5.0, 7.0 }, StoredMass(point));
        }
    }
}
