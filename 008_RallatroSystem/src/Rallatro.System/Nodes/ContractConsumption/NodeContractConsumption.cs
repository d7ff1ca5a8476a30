/*
 * Read-only view of contract consumption for a node, keyed by system type. Every instance holds
 * exactly five entries: electricity, heat, cold water, hot water and gas. Server data replaces
 * only those five, and other system types are ignored. Change tracking runs down through the
 * nested system, yearly and monthly objects: IsModified is true if any nested value is modified,
 * and SetUnmodified clears them all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core.Nodes.ContractConsumption
{
	public class NodeContractConsumption : IReadOnlyDictionary<SystemType, SystemContractConsumption>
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

		/// <summary>
		/// The initializer runs for each instance before any constructor body, so both constructors
		/// start from five default entries.
		/// </summary>
		private Dictionary<SystemType, SystemContractConsumption> _internalDictionary { get; } =
			new Dictionary<SystemType, SystemContractConsumption>()
			{
				{ SystemType.Electricity, new SystemContractConsumption(SystemType.Electricity) },
				{ SystemType.Heat, new SystemContractConsumption(SystemType.Heat) },
				{ SystemType.ColdWater, new SystemContractConsumption(SystemType.ColdWater) },
				{ SystemType.HotWater, new SystemContractConsumption(SystemType.HotWater) },
				{ SystemType.Gas, new SystemContractConsumption(SystemType.Gas) }
			};

		/// <summary>
		/// Indexing with a system type outside the five throws KeyNotFoundException; TryGetValue
		/// returns false instead.
		/// </summary>
		public SystemContractConsumption this[SystemType key] => this._internalDictionary[key];
		public IEnumerable<SystemType> Keys => this._internalDictionary.Keys;
		public IEnumerable<SystemContractConsumption> Values => this._internalDictionary.Values;
		public int Count => this._internalDictionary.Count;

		public bool ContainsKey(SystemType key)
		{
			return this._internalDictionary.ContainsKey(key);
		}

		/// <summary>
		/// Leaves the five default entries, each with empty contract data.
		/// </summary>
		internal NodeContractConsumption()
		{

		}

		internal NodeContractConsumption(Models.NodeContractConsumption nodeContract)
		{
			if (nodeContract == null)
			{
				throw new ArgumentNullException(nameof(nodeContract));
			}

			if (nodeContract.SystemContractConsumption == null)
			{
				// nameof gives only the last name, so the exception's parameter name is
				// "SystemContractConsumption".
				throw new ArgumentNullException(nameof(nodeContract.SystemContractConsumption));
			}

            foreach (var systemType in this._internalDictionary.Keys.ToList()) //делаем копию, чтобы избежать ошибки "Collection was modified" при переборе словаря и обновлении значений
            {
                // System types missing from the server data keep their default entry.
                if (nodeContract.SystemContractConsumption.TryGetValue(systemType, out var systemContract))
                {
                    this._internalDictionary[systemType] = new SystemContractConsumption(systemType, systemContract);
                }
            }
		}

		public IEnumerator<KeyValuePair<SystemType, SystemContractConsumption>> GetEnumerator()
		{
			return this._internalDictionary.GetEnumerator();
		}

		public bool TryGetValue(SystemType key, out SystemContractConsumption value)
		{
			return this._internalDictionary.TryGetValue(key, out value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this._internalDictionary.GetEnumerator();
		}
	}
}
