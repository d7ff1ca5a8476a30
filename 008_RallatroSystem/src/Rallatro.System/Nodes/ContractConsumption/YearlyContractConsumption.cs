/*
 * A dictionary from an int key to monthly contract consumption. It counts as modified when any
 * monthly entry is, and SetUnmodified clears every entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core.Nodes.ContractConsumption
{
	public class YearlyContractConsumption : Dictionary<int, MonthlyContractConsumption>
	{
		internal bool IsModified
		{
			get
			{
				return this.Any(x => x.Value.IsModified);
			}
		}

		internal void SetUnmodified()
		{
			foreach (var value in this.Values)
				value.SetUnmodified();
		}

		internal YearlyContractConsumption(Models.YearlyContractConsumption yearlyContract)
		{
			// Each server entry becomes a new MonthlyContractConsumption under the same key.
			foreach(var m in yearlyContract.MonthlyContractConsumption)
			{
				this[m.Key] = new MonthlyContractConsumption(m.Value);
			}
		}

		public YearlyContractConsumption()
		{

		}
	}
}
