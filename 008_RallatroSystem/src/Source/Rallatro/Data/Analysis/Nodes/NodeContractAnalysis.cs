/*
 * Wraps a node's contract-consumption analysis, as GetDataForNode returns it, in a read-only
 * dictionary from system type to per-system analysis. The constructor copies every entry of the
 * model's SystemContractAnalysis into a private dictionary and converts each value into a
 * SystemContractAnalysisDataObject. After construction nothing writes to that dictionary, and each
 * interface member delegates to it.
 */
using System;

namespace Rallatro.Analysis.Nodes
{
	/// <summary>
	/// Сведения об анализе потребления договорных объёмов для узла учёта.
	/// </summary>
	public class NodeContractAnalysis : System.Collections.Generic.IReadOnlyDictionary<Core.SystemType, SystemContractAnalysisDataObject>
	{
		/// <summary>
		/// Filled only in the constructor; the class exposes no member that adds, replaces or
		/// removes entries.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<Core.SystemType, SystemContractAnalysisDataObject> _internalDictionary = new System.Collections.Generic.Dictionary<Core.SystemType, SystemContractAnalysisDataObject>();

		internal NodeContractAnalysis(Models.Analysis.Nodes.ContractAnalysis.NodeContractAnalysisDataObject nodeContractAnalysisData)
		{
			// Both the model and its SystemContractAnalysis must be non-null. A null collection
			// throws ArgumentNullException instead of giving an empty dictionary.
			if (nodeContractAnalysisData == null)
			{
				throw new ArgumentNullException(nameof(nodeContractAnalysisData));
			}

			if (nodeContractAnalysisData.SystemContractAnalysis == null)
			{
				throw new ArgumentNullException(nameof(nodeContractAnalysisData.SystemContractAnalysis));
			}

			foreach (var item in nodeContractAnalysisData.SystemContractAnalysis)
			{
				// Assigning through the indexer rather than calling Add means a repeated system
				// type replaces the earlier entry instead of throwing.
				_internalDictionary[item.Key] = new SystemContractAnalysisDataObject(item.Value);
			}
		}

		/// <inheritdoc/>
		public SystemContractAnalysisDataObject this[Core.SystemType key]
        {
            // As with Dictionary, a system type absent from the response throws
            // KeyNotFoundException; TryGetValue avoids that.
            get { return _internalDictionary[key]; }
        }

        /// <inheritdoc/>
        public System.Collections.Generic.IEnumerable<Core.SystemType> Keys
        {
            get { return _internalDictionary.Keys; }
        }

        /// <inheritdoc/>
        public System.Collections.Generic.IEnumerable<SystemContractAnalysisDataObject> Values
        {
            get { return _internalDictionary.Values; }
        }

        /// <inheritdoc/>
        public int Count
        {
            get { return _internalDictionary.Count; }
        }

        /// <inheritdoc/>
        public bool ContainsKey(Core.SystemType key)
        {
            return _internalDictionary.ContainsKey(key);
        }
        /// <inheritdoc/>
        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<Core.SystemType, SystemContractAnalysisDataObject>> GetEnumerator()
        {
            return _internalDictionary.GetEnumerator();
        }
        /// <inheritdoc/>
        public bool TryGetValue(Core.SystemType key, out SystemContractAnalysisDataObject value)
        {
            return _internalDictionary.TryGetValue(key, out value);
        }
        /// <inheritdoc/>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _internalDictionary.GetEnumerator();
        }
    }
}
