/*
 * Contract consumption for one system type, keyed by data parameter and exposed read-only. The key
 * set comes from SystemTypeContractAnalysisDescriptor for that system type, each starting with an
 * empty yearly entry. Server data then replaces or adds entries. IsModified and SetUnmodified pass
 * through to the yearly entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Analysis;
using Rallatro.Data;

namespace Rallatro.Core.Nodes.ContractConsumption
{
	public class SystemContractConsumption : IReadOnlyDictionary<DataParameter, YearlyContractConsumption>
	{
		internal bool IsModified
		{
			get
			{
				return this._internalDictionary.Any(x => x.Value.IsModified);
			}
		}

		internal void SetUnmodified()
		{
			foreach (var value in this._internalDictionary.Values)
				value.SetUnmodified();
		}

		private readonly Dictionary<DataParameter, YearlyContractConsumption> _internalDictionary;

		public YearlyContractConsumption this[DataParameter key] => this._internalDictionary[key];
		public IEnumerable<DataParameter> Keys => this._internalDictionary.Keys;
		public IEnumerable<YearlyContractConsumption> Values => this._internalDictionary.Values;
		public int Count => this._internalDictionary.Count;

		public bool ContainsKey(DataParameter key)
		{
			return this._internalDictionary.ContainsKey(key);
		}

		internal SystemContractConsumption(SystemType systemType)
		{
			var parameters = SystemTypeContractAnalysisDescriptor.GetDataParameters(systemType);

			// Duplicate parameters from the descriptor would make ToDictionary throw
			// ArgumentException.
			this._internalDictionary = parameters.ToDictionary(key => key, value => new YearlyContractConsumption());
		}

		internal SystemContractConsumption(SystemType systemType, Models.SystemContractConsumption systemContract) : this(systemType)
		{
			foreach(var m in systemContract.YearContractConsumption)
			{
				// The indexer assignment replaces a default entry or, for a parameter the
				// descriptor did not list, adds a new one.
				this._internalDictionary[m.Key] = new YearlyContractConsumption(m.Value);
			}
		}

		public IEnumerator<KeyValuePair<DataParameter, YearlyContractConsumption>> GetEnumerator()
		{
			return this._internalDictionary.GetEnumerator();
		}

		public bool TryGetValue(DataParameter key, out YearlyContractConsumption value)
		{
			return this._internalDictionary.TryGetValue(key, out value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this._internalDictionary.GetEnumerator();
		}
	}
}
