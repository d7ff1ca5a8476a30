/*
 * Holds monthly consumption records keyed by an int; the dictionary starts empty.
 */
using System.Collections.Generic;

namespace Rallatro.Models
{
    public class YearlyContractConsumption
    {
        public Dictionary<int, MonthlyContractConsumption> MonthlyContractConsumption { get; set; } = new();
    }
}
