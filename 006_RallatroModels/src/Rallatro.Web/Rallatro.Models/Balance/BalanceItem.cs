/*
 * Holds consumption figures per resource: nullable heat, hot water, cold water, gas and steam
 * quantities, plus four electricity components, each with a sum and four tariff values.
 */
namespace Rallatro.Models
{
    public class BalanceItem
    {
        /// <summary>
        /// The constructor creates all four electricity items, so tariffs can be set on them
        /// without null checks; the scalar figures start as null.
        /// </summary>
        public BalanceItem()
        {
            ElectricityAp = new ElectricBalanceItem();
            ElectricityAn = new ElectricBalanceItem();
            ElectricityRp = new ElectricBalanceItem();
            ElectricityRn = new ElectricBalanceItem();
        }

        public double? HeatQ { get; set; }

        public double? HeatM { get; set; }

        public double? HeatV { get; set; }

        public double? HotWaterQ { get; set; }

        public double? HotWaterM { get; set; }

        public double? HotWaterV { get; set; }

        public double? ColdWaterV { get; set; }

        public double? GasV { get; set; }

        public double? GasV_std { get; set; }

        public double? GasM { get; set; }

        public double? SteamM { get; set; }

        public double? SteamQ { get; set; }

        public ElectricBalanceItem ElectricityAp { get; set; }
 
        public ElectricBalanceItem ElectricityAn { get; set; }

        public ElectricBalanceItem ElectricityRp { get; set; }

        public ElectricBalanceItem ElectricityRn { get; set; }
    }

    /// <summary>
    /// Holds a nullable sum and four nullable tariff values; the sum is stored as is and is not
    /// computed from the tariffs.
    /// </summary>
    public class ElectricBalanceItem
    {
        public double? Sum { get; set; }

        public double? Tariff1 { get; set; }

        public double? Tariff2 { get; set; }

        public double? Tariff3 { get; set; }

        public double? Tariff4 { get; set; }
    }
}
