/*
 * Keeps the rooms of one house in an inner list and records whether the list has changed since it
 * was created or since SetUnmodified was last called. Adds, inserts and index sets reject null,
 * rooms already present and rooms from another server. Removals set IsModified only when something
 * is actually removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rallatro.Core;

namespace Rallatro.Communal
{
	/// <summary>
	/// Коллекция помещений.
	/// </summary>
	public sealed class RoomCollection : IList<Room>
	{
		/// <summary>
		/// Показывает, были ли внесены какие либо изменения в коллекцию.
		/// </summary>
		public bool IsModified { get; private set; }

		public int Count
		{
			get { return innerList.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		private House house;
		private System.Collections.Generic.List<Room> innerList = new System.Collections.Generic.List<Room>();

		internal RoomCollection(House house)
		{
			if (house == null)
				throw new ArgumentNullException(nameof(house));

			this.house = house;
		}

		/// <summary>
		/// Rooms passed here are added without the null, duplicate or server checks and leave
		/// IsModified false.
		/// </summary>
		internal RoomCollection(House house, Room[] rooms)
			: this(house)
		{
			innerList.AddRange(rooms);
		}

		public void Add(Room item)
		{
			// Appending is an insert at the end, so it gets the same checks.
			Insert(innerList.Count, item);
		}

		public void Insert(int index, Room item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));

			if (innerList.Contains(item))
				throw new ArgumentException("Это помещение уже есть в коллекции.", nameof(item));

			if (!item.BelongsTo(house.Server))
				throw new ArgumentException("Это помещение принадлежит другому серверу.", nameof(item));

			innerList.Insert(index, item);
			IsModified = true;
		}

		public bool Remove(Room item)
		{
			if (innerList.Remove(item))
			{
				IsModified = true;
				return true;
			}
			else
				return false;
		}

		public void RemoveAt(int index)
		{
			innerList.RemoveAt(index);
			// An invalid index throws from the list before IsModified is set.
			IsModified = true;
		}

		public void Clear()
		{
			// Clearing an empty collection does not count as a change.
			if (innerList.Count != 0)
			{
				innerList.Clear();
				IsModified = true;
			}
		}

		public Room this[int index]
		{
			get
			{
				return innerList[index];
			}
			set
			{
				if (value == null) throw new ArgumentNullException(nameof(value));

				int i = innerList.IndexOf(value);
				// Putting a room back at its own index is allowed; the same room at any other
				// index throws.
				if (i >= 0 && i != index)
					throw new ArgumentException("Это помещение уже есть в коллекции.", nameof(value));

				if (!value.BelongsTo(house.Server))
					throw new ArgumentException("Эта помещение принадлежит другому серверу.", nameof(value));

				innerList[index] = value;
				IsModified = true;
			}
		}

		public int IndexOf(Room item)
		{
			return innerList.IndexOf(item);
		}

		public bool Contains(Room item)
		{
			return innerList.Contains(item);
		}

		public void CopyTo(Room[] array, int arrayIndex)
		{
			innerList.CopyTo(array, arrayIndex);
		}

		public System.Collections.Generic.IEnumerator<Room> GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		internal void SetUnmodified()
		{
			IsModified = false;
		}

		public MeasurePoint[] GetAllMeasurePoint()
		{
			// The list is sized to the sum of all rooms' measure point counts, and the points are
			// then appended in room order.
			List<MeasurePoint> mps = new List<MeasurePoint>(innerList.Sum(x => x.MeasurePoints.Count));
			foreach (Room r in innerList)
			{
				mps.AddRange(r.MeasurePoints);
			}
			return mps.ToArray();
		}
	}
}
