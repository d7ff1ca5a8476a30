/*
 * Builds a house that holds one flat with a cold-water point and a house-level heat point carrying
 * a monthly contract value. It then stores two days of heat consumption and checks the house
 * summary: counts of point states and poll states, the daily heat values and the contract figure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Data;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkCommunalTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkCommunalTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task HouseSummary_CountsPointStates_AndComparesHeatWithContract()
        {
            var server = await _standIn.ConnectAsync();
            var house = server.Communal.NewHouse("Дом 7", "ул. Садовая, 7");
            await house.SaveAsync();
            var room = house.NewRoom("Кв. 2");
            await room.SaveAsync();
            await room.NewMeasurePoint("ХВС кв. 2", SystemType.ColdWater).SaveAsync();
            // The first day of the current month anchors both the contract month and the two
            // stored days, so the summary compares them within one month.
            var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var heat = house.NewMeasurePoint("Отопление", SystemType.Heat);
            var contract = new ContractConsumption { ContractDataParameter = DataParameter.Q_delta, Year = month.Year };
            // A contract of 40 is set for this month only; the summary is expected to report it
            // unchanged as HeatContractConsumption.
            contract.SetValue(month.Month, 40);
            heat.ContractConsumption.Add(contract);
            await heat.SaveAsync();
            await heat.Data.SetConsumptionAsync(new MeasurePointConsumptionRecordCollection(DeviceDataType.Day)
            {
                new MeasurePointConsumptionRecordWater(month) { Q_delta = 1.25 },
                new MeasurePointConsumptionRecordWater(month.AddDays(1)) { Q_delta = 1.5 }
            }, new MeasurePointSetConsumptionOptions { PressureType = PressureType.Absolute });

            var summary = await house.GetSummaryDataAsync();

            // The cold-water point has no stored data and the heat point does, so one NoData and
            // one Normal are expected; they are sorted as strings so that the summary's order does
            // not matter.
            Assert.Equal(new[] { "NoData", "Normal" }, summary.MeasurePointStateSummary.Select(s => s.State.ToString()).OrderBy(s => s));
            // Each poll state is expected to cover exactly one of the two points.
            Assert.Equal(new[] { 1, 1 }, summary.MeasurePointPollStateSummary.Select(s => s.Count));
            // The values are stored as the doubles 1.25 and 1.5, which are both exact in float, so
            // the comparison with float literals holds.
            Assert.Equal(new[] { 1.25f, 1.5f }, summary.ConsumptionCompareSummary.HeatConsumption.Select(c => c.Value));
            Assert.Equal(40, summary.ConsumptionCompareSummary.HeatContractConsumption);
            await server.DisconnectAsync();
        }
    }
}
