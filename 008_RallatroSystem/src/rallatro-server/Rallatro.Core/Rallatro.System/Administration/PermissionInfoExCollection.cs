/*
 * A list of PermissionInfoEx entries that rejects nulls and repeated entries and uses IsModified
 * to record whether any change was made. Add, AddRange and the indexer setter all go through the
 * checks. The array constructor loads entries directly and leaves the flag false, and only
 * SetUnmodified clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Administration 
{
    /// <summary>
    /// Коллекция расширенной информации о правах доступа к узлу.
    /// </summary>
    public class PermissionInfoExCollection : ICollection<PermissionInfoEx>
    {
        /// <summary>
        /// Возвращает значение, показывающее, изменялась коллекция или нет.
        /// </summary>
        public bool IsModified { get; private set; }
		
		List<PermissionInfoEx> innerList = new List<PermissionInfoEx>();

        public int Count
        {
            get { return innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public PermissionInfoExCollection() { }

        public PermissionInfoExCollection(PermissionInfoEx[] permissions)
        {
            // Entries are copied without the null and duplicate checks that Insert applies, and
            // IsModified stays false.
            innerList.AddRange(permissions);
        }
		
        public void Add(PermissionInfoEx item)
        {
            Insert(innerList.Count, item);
        }

        public void AddRange(PermissionInfoEx[] items)
        {
			// Each item goes through Add, so if one fails, the items added before it stay in the
			// list.
			foreach (PermissionInfoEx item in items)
				Add(item);
		}
		
        public void Insert(int index, PermissionInfoEx item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
			// Contains uses default equality, and PermissionInfoEx does not override Equals, so
			// only the same instance counts as a duplicate; separate objects with equal fields are
			// both accepted.
			if (innerList.Contains(item))
                throw new ArgumentException("Эта учетная запись уже есть в коллекции.", "item");
			
            // An index equal to Count appends. An index outside 0..Count throws from List.Insert,
            // and the flag is left unchanged.
            innerList.Insert(index, item);
            IsModified = true;
        }

        public bool Remove(PermissionInfoEx item)
        {
            if (innerList.Remove(item))
            {
                IsModified = true;
                return true;
            }
            return false;
        }

        public void RemoveAt(int index)
        {
            innerList.RemoveAt(index);
            IsModified = true;
        }

        public void Clear()
        {
            // Clearing an empty collection does not count as a change.
            if (innerList.Count == 0)
                return;
            
			innerList.Clear();
            IsModified = true;
        }

        public PermissionInfoEx this[int index]
        {
			get 
			{
				return innerList[index]; 
			}
			set
			{
				if (value == null)
						throw new ArgumentNullException("value");

				int existingIndex = innerList.IndexOf(value);
                // An instance may be written back at its own index. With [a, b], setting this[1] =
                // b succeeds, but this[0] = b throws because b sits at index 1.
                if ((existingIndex >= 0) && (existingIndex != index))
                    throw new ArgumentException("Эта учетная запись уже есть в коллекции.", "value");
				
                innerList[index] = value;
                // The flag is set even when the same instance is written back.
                IsModified = true;
			}
        }

        public int IndexOf(PermissionInfoEx item)
        {
            return innerList.IndexOf(item);
        }

        public bool Contains(PermissionInfoEx item)
        {
            return innerList.Contains(item);
        }

        public void CopyTo(PermissionInfoEx[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        public PermissionInfoEx[] ToArray()
        {
            return innerList.ToArray();
        }

        public IEnumerator<PermissionInfoEx> GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
