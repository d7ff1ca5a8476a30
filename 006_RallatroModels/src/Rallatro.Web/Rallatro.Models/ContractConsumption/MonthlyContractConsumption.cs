/*
 * Starts with one null entry for each Month enum value, so each month key exists from the start.
 */
using System.Collections.Generic;
using System.Linq;
using Rallatro.Utils;

namespace Rallatro.Models
{
    public class MonthlyContractConsumption
    {
        public Dictionary<Month, float?> MonthConsumption { get; set; } = EnumUtils.GetValues<Month>()
            .ToDictionary(key => key, value => (float?)null);
    }
}
