/*
 * Keeps a collection of nested balance groups whose additions are checked: null, already-present
 * and other-server groups are rejected with exceptions.
 */
using System;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет вложенную коллекцию балансовых групп в Rallatro.System для прямого доступа по индексу.
	/// </summary>
	public class NestedBalanceGroupCollection : BalanceGroupInternalItemsCollection<BalanceGroup>
	{
		internal NestedBalanceGroupCollection(BalanceGroup balanceGroup) : base(balanceGroup)
		{
		}

		internal NestedBalanceGroupCollection(BalanceGroup balanceGroup, BalanceGroup[] balanceGroups) : base(balanceGroup, balanceGroups)
		{
		}

		internal override void CheckItemBeforeAdd(BalanceGroup balanceGroup)
		{
			// Null is rejected first, so the duplicate and server checks below never receive null.
			if (balanceGroup == null) {
				throw new ArgumentNullException("balanceGroup");
			}

			if (innerList.Contains(balanceGroup)) {
				throw new ArgumentException("Эта балансовая группа уже есть в коллекции.", "balanceGroup");
			}

			// Compared with the Server of the collection's own BalanceGroup, so every nested group
			// must share that server.
			if (!balanceGroup.BelongsTo(this.BalanceGroup.Server)) {
				throw new ArgumentException("Эта балансовая группа принадлежит другому серверу.", "balanceGroup");
			}
		}
	}
}
