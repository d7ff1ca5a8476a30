/*
 * Builds the contract consumption tree for one node, keyed by supply system.
 */
using System.Linq;
using Rallatro.Analysis;
using Rallatro.Core;
using Rallatro.Utils;
using System.Collections.Generic;

namespace Rallatro.Models
{
    public class NodeContractConsumption
    {
        public Dictionary<SystemType, SystemContractConsumption> SystemContractConsumption { get; set; } = new();

        public NodeContractConsumption()
        {
            // Adds an entry for every SystemType except None, each built by the SystemType
            // constructor, which fills in that system's parameter keys.
            foreach (var systemType in EnumUtils.GetValues<SystemType>().Where(x => x != SystemType.None))
            {
                SystemContractConsumption[systemType] = new SystemContractConsumption(systemType);
            }
        }
    }
}
