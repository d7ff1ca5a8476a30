/*
 * Holds contract-analysis data keyed by system type; the constructor fills the dictionary with one
 * SystemContractAnalysisDataObject for every SystemType value except None.
 */
using System.Collections.Generic;
using System.Linq;
using Rallatro.Core;
using Rallatro.Utils;

namespace Rallatro.Models.Analysis.Nodes.ContractAnalysis
{
    /// <summary>
    /// Данные для построения контрактного анализа.
    /// </summary>
    public class NodeContractAnalysisDataObject
    {
        /// <summary>
        /// Анализ по типам систем.
        /// </summary>
        public Dictionary<SystemType, SystemContractAnalysisDataObject> SystemContractAnalysis { get; set; } = new Dictionary<SystemType, SystemContractAnalysisDataObject>();

        public NodeContractAnalysisDataObject()
        {
            // Indexer assignment is used, so a value returned twice would overwrite rather than
            // throw.
            foreach(var systemType in EnumUtils.GetValues<SystemType>().Where(x => x != SystemType.None))
            {
                SystemContractAnalysis[systemType] = new SystemContractAnalysisDataObject(systemType);
            }
        }
    }
}
