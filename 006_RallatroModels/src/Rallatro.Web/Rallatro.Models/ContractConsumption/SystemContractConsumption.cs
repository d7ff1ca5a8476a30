/*
 * Maps each data parameter of one supply system to its yearly consumption record.
 */
using System.Collections.Generic;
using System.Linq;
using Rallatro.Analysis;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Models
{
    public class SystemContractConsumption
    {
        public Dictionary<DataParameter, YearlyContractConsumption> YearContractConsumption { get; set; } = new();

        /// <summary>
        /// Leaves the dictionary empty.
        /// </summary>
        public SystemContractConsumption()
        {
        }

        public SystemContractConsumption(SystemType systemType)
        {
            // Gets the parameter list from SystemTypeContractAnalysisDescriptor and gives each
            // parameter its own empty yearly record; ToDictionary throws if a parameter appears
            // twice.
            var parameters = SystemTypeContractAnalysisDescriptor.GetDataParameters(systemType);
            YearContractConsumption = parameters
                .ToDictionary(key => key, value => new YearlyContractConsumption());
        }
    }
}
