/*
 * Sets January contract and limit values on a new node and on its heat point, stores two days of
 * consumption in that month, and reads both objects back with their contract data. It then runs
 * contract analysis over the two days for the point and for the node. The node holds these values
 * in nested indexers by system type, data parameter, year and month. The point keeps a list of
 * ContractConsumption rows.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Core.Nodes.ContractConsumption;
using Rallatro.Data;
using Month = Rallatro.Models.Month;
using Xunit;
using ContractConsumption = Rallatro.Core.ContractConsumption;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkContractTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkContractTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task NewNodeAndPointContracts_AreReadBack_AndAnalysedOverStoredDays()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Котельная 9");
            // A contract of 31 and a limit of 62 for January, a 31-day month; the per-day analysis
            // below expects 31/31 = 1 and 62/31 = 2.
            node.ContractConsumption[SystemType.Heat][DataParameter.Q_delta][2026] = new MonthlyContractConsumption { [Month.January] = 31 };
            node.ConsumptionLimit[SystemType.Heat][DataParameter.Q_delta][2026] = new MonthlyContractConsumption { [Month.January] = 62 };
            await node.SaveAsync();
            var point = node.NewMeasurePoint("Отопление", SystemType.Heat);
            point.ContractConsumption.Add(new ContractConsumption { ContractDataParameter = DataParameter.Q_delta, Year = 2026, Jan = 31 });
            point.ConsumptionLimit.Add(new ContractConsumption { ContractDataParameter = DataParameter.Q_delta, Year = 2026, Jan = 62 });
            await point.SaveAsync();
            var day = new DateTime(2026, 1, 10);
            await point.Data.SetConsumptionAsync(new MeasurePointConsumptionRecordCollection(DeviceDataType.Day)
            {
                new MeasurePointConsumptionRecordWater(day) { Q_delta = 1.5 },
                new MeasurePointConsumptionRecordWater(day.AddDays(1)) { Q_delta = 2.5 }
            }, new MeasurePointSetConsumptionOptions { PressureType = PressureType.Absolute });

            // The ContractConsumption flags ask the server to include contract data; the freshly
            // read objects are used so that the check covers the round trip, not the local copies.
            var readNode = await server.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.ContractConsumption);
            var readPoint = await server.MeasurePoints.GetByIdAsync(point.Id, MeasurePointInfoFlags.ContractConsumption);
            // The range runs from the first stored day to the second, and two rows are expected,
            // so both ends of the range are included.
            var analysis = await readPoint.GetContractAnalysisDataAsync(DeviceDataType.Day, day, day.AddDays(1), false);
            var nodeAnalysis = await readNode.GetContractAnalysisDataAsync(DeviceDataType.Day, day, day.AddDays(1), false);

            Assert.Equal(31, readNode.ContractConsumption[SystemType.Heat][DataParameter.Q_delta][2026][Month.January]);
            Assert.Equal(62, readNode.ConsumptionLimit[SystemType.Heat][DataParameter.Q_delta][2026][Month.January]);
            Assert.Equal(31, readPoint.ContractConsumption.Single().Jan);
            Assert.Equal(62, readPoint.ConsumptionLimit.Single().Jan);
            // Consumption comes back per stored day exactly as written, 1.5 and 2.5.
            Assert.Equal(new float?[] { 1.5f, 2.5f }, analysis.Select(a => a.Consumption));
            // The monthly contract of 31 spread over January's 31 days gives 1 per day.
            Assert.Equal(new float?[] { 1, 1 }, analysis.Select(a => a.Contract));
            Assert.Equal(new float?[] { 2, 2 }, analysis.Select(a => a.Limit));
            // The node result is indexed by system type and parameter; with its one heat point, it
            // matches the point's own rows.
            Assert.Equal(new float?[] { 1.5f, 2.5f }, nodeAnalysis[SystemType.Heat][DataParameter.Q_delta].Select(a => a.Consumption));
            Assert.Equal(new float?[] { 1, 1 }, nodeAnalysis[SystemType.Heat][DataParameter.Q_delta].Select(a => a.Contract));
            await server.DisconnectAsync();
        }
    }
}
