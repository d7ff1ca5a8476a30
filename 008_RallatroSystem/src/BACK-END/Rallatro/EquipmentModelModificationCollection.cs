/*
 * Keeps the modifications of one equipment model in a list and tracks whether that set needs
 * saving. Add and the indexer setter reject null, items already in the list and items from another
 * server, and every structural change raises a private flag. IsModified combines that flag with
 * each item's own flag, so an edit inside an item also counts. The owning model reads IsModified
 * to decide whether to send the list on save, and then assigns server ids to new items by
 * position, so the list order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core
{
    /// <summary>
    /// Коллекция модификаций модели оборудования.
    /// </summary>
    public sealed class EquipmentModelModificationCollection : ICollection<EquipmentModelModification>
    {
        /// <summary>
        /// Owning model; its Server is what Add and the indexer compare items against.
        /// </summary>
        EquipmentModel _equipmentModel;
        List<EquipmentModelModification> _innerList = new List<EquipmentModelModification>();
        /// <summary>
        /// Raised only by Add, Clear, Remove and the indexer setter. Edits to an item's fields are
        /// tracked by the item itself.
        /// </summary>
        bool _isModified;

        /// <summary>
        /// Определяет наличие изменений в подчиненных объектах.
        /// </summary>
        /// <value>
        /// <b>true</b>, если имеются подчиненные объекты, которые содержат несохраненные изменения;
        /// <b>false</b> – иначе.
        /// </value>
        public bool IsModified
        {
            get
            {
                if (_isModified)
                    return true;

                // For example, with no structural change but one item's Comment edited, the loop
                // finds that item and returns true.
                foreach (var item in _innerList)
                {
                    if (item.IsModified)
                        return true;
                }

                return false;
            }
        }

        public int Count => _innerList.Count;

        public bool IsReadOnly => false;

        internal EquipmentModelModificationCollection(EquipmentModel equipmentModel)
        {
            _equipmentModel = equipmentModel;
        }

        internal EquipmentModelModificationCollection(EquipmentModel equipmentModel, IEnumerable<EquipmentModelModification> items)
        {
            _equipmentModel = equipmentModel;
            _innerList.AddRange(items);
        }

        public void Add(EquipmentModelModification item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            if (_innerList.Contains(item))
                throw new ArgumentException("Этот элемент уже есть в коллекции.", nameof(item));

            if (!item.BelongsTo(_equipmentModel.Server))
                throw new ArgumentException("Этот элемент принадлежит другому серверу.", nameof(item));

            _innerList.Add(item);
            _isModified = true;
        }

        public void Clear()
        {
            // Clearing an already empty list leaves the collection unmodified.
            if (_innerList.Count > 0)
            {
                _innerList.Clear();
                _isModified = true;
            }
        }

        public bool Contains(EquipmentModelModification item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            return _innerList.Contains(item);
        }

        public void CopyTo(EquipmentModelModification[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        public bool Remove(EquipmentModelModification item)
        {
            // Removing an item that is not in the list returns false and leaves the flag
            // unchanged.
            if (_innerList.Remove(item))
            {
                _isModified = true;
                return true;
            }
            else
                return false;
        }

        public IEnumerator<EquipmentModelModification> GetEnumerator() => _innerList.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _innerList.GetEnumerator();

        public EquipmentModelModification this[int index]
        {
            get { return _innerList[index]; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                // Any item already present is rejected, including the one already stored at this
                // index.
                if (_innerList.Contains(value))
                    throw new ArgumentException("Этот элемент уже есть в коллекции.", nameof(value));

                if (!value.BelongsTo(_equipmentModel.Server))
                    throw new ArgumentException("Этот элемент принадлежит другому серверу.", nameof(value));

                _innerList[index] = value;
                _isModified = true;
            }
        }

        /// <summary>
        /// Clears only the collection's own flag. IsModified stays true until each changed item is
        /// also reset.
        /// </summary>
        internal void SetUnmodified()
        {
            _isModified = false;
        }
    }
}
