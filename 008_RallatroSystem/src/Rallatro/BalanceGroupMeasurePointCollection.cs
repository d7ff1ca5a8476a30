/*
 * Limits what a balance group's measure point list accepts. The shared base collection calls
 * CheckItemBeforeAdd from Add and AddRange, so each point added later must be non-null, must not
 * already be in the list, and must belong to the same server as the owning group.
 */
namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию точек учета, от лица которых была запрошена балансовая группа
    /// </summary>
    public class BalanceGroupMeasurePointCollection : BalanceGroupInternalItemsCollection<MeasurePoint>
    {
        internal BalanceGroupMeasurePointCollection(BalanceGroup balanceGroup) : base(balanceGroup)  { }
        /// <summary>
        /// The base constructor puts these items straight into innerList without calling
        /// CheckItemBeforeAdd, so points loaded this way are not checked.
        /// </summary>
        internal BalanceGroupMeasurePointCollection(BalanceGroup balanceGroup, MeasurePoint[] measurePoint) : base(balanceGroup, measurePoint) { }

        internal override void CheckItemBeforeAdd(MeasurePoint measurePoint)
        {
            if (measurePoint == null)
            {
                throw new System.ArgumentNullException(nameof(measurePoint));
            }

            if (this.innerList.Contains(measurePoint))
            {
                throw new System.ArgumentException("Эта точка учета уже есть в коллекции.", nameof(measurePoint));
            }

            if (!measurePoint.BelongsTo(this.BalanceGroup.Server))
            {
                throw new System.ArgumentException("Эта точка учета принадлежит другому серверу.", nameof(measurePoint));
            }
        }
    }
}
