using System;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Analysis;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Models.Analysis.Nodes.ContractAnalysis
{
    /// <summary>
    /// Анализ для одного типа системы.
    /// </summary>
    public class SystemContractAnalysisDataObject
    {
        /// <summary>
        /// Анализ по всем параметрам.
        /// </summary>
        public Dictionary<DataParameter, Dictionary<DateTime, ContractAnalysisDataObject>> DataParameterContractAnalysis { get; set; }

        /// <summary>
        /// Leaves DataParameterContractAnalysis null until it is assigned.
        /// </summary>
        public SystemContractAnalysisDataObject() { }

        /// <summary>
        /// Создает анализ для указанного типа системы.
        /// </summary>
        public SystemContractAnalysisDataObject(SystemType systemType)
        {
            var dataParameters = SystemTypeContractAnalysisDescriptor.GetDataParameters(systemType);

            // ToDictionary throws if the same parameter is returned twice. Each parameter starts
            // with an empty table keyed by date.
            DataParameterContractAnalysis = dataParameters.ToDictionary(key => key,
                value => new Dictionary<DateTime, ContractAnalysisDataObject>());
        }
    }
}
