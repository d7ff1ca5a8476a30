using System;
using System.Collections.ObjectModel;
using System.Linq;

using Rallatro.Models;
using Rallatro.Data;

namespace Rallatro.Analysis
{
	/// <summary>
	/// Result of a balance-group analysis: consumption per input and per accounting group, their
	/// totals, the imbalance and the parameters the query used.
	/// </summary>
	public class BalanceGroupData
	{
		/// <summary>
		/// Потребление на вводах.
		/// </summary>
		public ReadOnlyCollection<BalanceGroupRecord> HeadConsumption { get; internal set; }

		/// <summary>
		/// Потребление по группам учета.
		/// </summary>
		public ReadOnlyCollection<BalanceGroupRecord> GroupConsumption { get; internal set; }

		/// <summary>
		/// Небаланс.
		/// </summary>
		public BalanceItem Imbalance { get; internal set; }

		/// <summary>
		/// Общее потребление на вводах.
		/// </summary>
		public BalanceAnalysisItem TotalHeadConsumption { get; internal set; }

		/// <summary>
		/// Общее потребление по группам учета.
		/// </summary>
		public BalanceAnalysisItem TotalGroupConsumption { get; internal set; }

		/// <summary>
		/// Абсолютный небаланс.
		/// </summary>
		public BalanceItem AbsoluteImbalance { get; internal set; }

		/// <summary>
		/// Коллекция содержащая информацию о параметрах, по которым производился запрос.
		/// </summary>
		public DataParameter[] SelectedParameters { get; internal set; }

		#region Helper methods

		/// <summary>
		/// Указывает, был ли выбран параметр во время запроса данных по анализу небаланса.
		/// </summary>
		/// <param name="dataParameter">Параметр = ГВС/ХВС/ТЭ/ЭЭ.</param>
		/// <returns><see langword="true"/>, если параметр был выбран;  иначе - <see langword="false"/>.</returns>
		public bool IsSelected(DataParameter dataParameter)
		{
			// A null or empty selection means no filter was applied, so every parameter counts as
			// selected.
			if (SelectedParameters == null || SelectedParameters.Length == 0)
				return true;

			return Enumerable.Contains(SelectedParameters, dataParameter);
		}

		#endregion
	}
}
