/*
 * Stores three power readings for an electricity point with a current ratio of 2. It then reads
 * them with hourly averaging and exports the same range as XML 80020, checking that both give the
 * same hourly values.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Rallatro.Core;
using Rallatro.Data;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkElectricPowerTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkElectricPowerTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task ElectricPower_IsSetReadAveragedAndExportedToXml80020()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Подстанция 1");
            await node.SaveAsync();
            var point = node.NewMeasurePoint("Ввод 0,4 кВ", SystemType.Electricity);
            // The ratio explains the asserted values: the first hour averages (1 + 3) / 2 = 2, and
            // 2 × 2 = 4; the second hour has only 5, and 5 × 2 = 10.
            point.CurrentRatio = 2;
            await point.SaveAsync();
            var hour = new DateTime(2026, 2, 1, 10, 0, 0);
            await point.Data.SetElectricPowerAsync(new MeasurePointElectricPowerRecordCollection
            {
                new MeasurePointElectricPowerRecord(hour) { Pp = 1 },
                new MeasurePointElectricPowerRecord(hour.AddMinutes(30)) { Pp = 3 },
                new MeasurePointElectricPowerRecord(hour.AddHours(1)) { Pp = 5 }
            }, new MeasurePointSetConsumptionOptions());

            // The range is the whole day containing hour; rows come back only for the two hours
            // that have readings.
            var hourly = await point.Data.GetElectricPowerAsync(hour.Date, hour.Date.AddDays(1), ElectricDataKind.Real, ElectricPowerAveraging.Hourly);
            var xml = XDocument.Parse(Encoding.UTF8.GetString(await point.Data.ExportElectricPowerToXml80020Async(hour.Date, hour.Date.AddDays(1), ElectricDataKind.Real, ElectricPowerAveraging.Hourly)));

            Assert.Equal(new[] { hour, hour.AddHours(1) }, hourly.Select(r => r.DateTime));
            Assert.Equal(new double?[] { 4, 10 }, hourly.Select(r => r.Pp));
            // The period start is written as hour and minute, so 10:00 becomes 1000, and each
            // value equals the hourly value above.
            Assert.Equal(new[] { "1000:4", "1100:10" }, xml.Descendants("period").Select(p => p.Attribute("start").Value + ":" + p.Element("value").Value));
            await server.DisconnectAsync();
        }
    }
}
