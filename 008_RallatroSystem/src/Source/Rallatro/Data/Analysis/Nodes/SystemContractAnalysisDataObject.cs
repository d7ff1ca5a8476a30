/*
 * Turns one system's per-parameter contract analysis from the API model into a read-only
 * dictionary from DataParameter to arrays of ContractAnalysisDataRecord. The constructor walks
 * DataParameterContractAnalysis once. For each parameter it projects the entries into records and
 * stamps each record with that parameter as ContractConsumptionParameter, the same record type
 * GetDataForMeasurePoint produces. NodeContractAnalysis builds one instance per system type, and
 * the remaining members only read the private dictionary.
 */
using System;
using System.Linq;

using Rallatro.Models.Analysis.Nodes.ContractAnalysis;

namespace Rallatro.Analysis.Nodes
{
    /// <summary>
    /// Сведения об анализе потребления договорных объёмов для системы учёта узла учёта.
    /// </summary>
    public class SystemContractAnalysisDataObject : System.Collections.Generic.IReadOnlyDictionary<Data.DataParameter, ContractAnalysisDataRecord[]>
    {
        /// <summary>
        /// Written only in the constructor, once per parameter key.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Data.DataParameter, ContractAnalysisDataRecord[]> _internalDictionary = new System.Collections.Generic.Dictionary<Data.DataParameter, ContractAnalysisDataRecord[]>();

        internal SystemContractAnalysisDataObject(Models.Analysis.Nodes.ContractAnalysis.SystemContractAnalysisDataObject systemContractAnalysis)
        {
            if (systemContractAnalysis == null)
            {
                throw new ArgumentNullException(nameof(systemContractAnalysis));
            }

			// A null parameter collection throws rather than giving an empty dictionary, and so
			// does a null model.
			if (systemContractAnalysis.DataParameterContractAnalysis == null)
			{
				throw new ArgumentNullException(nameof(systemContractAnalysis.DataParameterContractAnalysis));
			}

			foreach (var dataParameterAnalysis in systemContractAnalysis.DataParameterContractAnalysis)
			{
				// Each record takes the outer key as its parameter. Only x.Value of each inner
				// pair is read, so the inner keys are dropped, and records keep the source's
				// enumeration order. An empty inner collection stores an empty array, not a
				// missing key, and a repeated outer key overwrites the earlier array.
				_internalDictionary[dataParameterAnalysis.Key] = dataParameterAnalysis.Value.Select(x => new ContractAnalysisDataRecord(x.Value.Date, dataParameterAnalysis.Key, x.Value.Contract, x.Value.Limit, x.Value.EnergoContract, x.Value.Consumption, x.Value.T_outdoor)).ToArray();
			}
        }

        /// <inheritdoc/>
        public ContractAnalysisDataRecord[] this[Data.DataParameter key]
        {
            // Returns the stored array itself, so every caller gets the same instance. A parameter
            // absent from the response throws KeyNotFoundException.
            get { return _internalDictionary[key]; }
        }

        /// <inheritdoc/>
        public System.Collections.Generic.IEnumerable<Data.DataParameter> Keys
        {
            get { return _internalDictionary.Keys; }
        }

        /// <inheritdoc/>
        public System.Collections.Generic.IEnumerable<ContractAnalysisDataRecord[]> Values
        {
            get { return _internalDictionary.Values; }
        }

        /// <inheritdoc/>
        public int Count
        {
            get { return _internalDictionary.Count; }
        }

        /// <inheritdoc/>
        public bool ContainsKey(Data.DataParameter key)
        {
            return _internalDictionary.ContainsKey(key);
        }
        /// <inheritdoc/>
        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<Data.DataParameter, ContractAnalysisDataRecord[]>> GetEnumerator()
        {
            return _internalDictionary.GetEnumerator();
        }
        /// <inheritdoc/>
        public bool TryGetValue(Data.DataParameter key, out ContractAnalysisDataRecord[] value)
        {
            // When the parameter is missing, this returns false and value is null.
            return _internalDictionary.TryGetValue(key, out value);
        }
        /// <inheritdoc/>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _internalDictionary.GetEnumerator();
        }
    }
}
