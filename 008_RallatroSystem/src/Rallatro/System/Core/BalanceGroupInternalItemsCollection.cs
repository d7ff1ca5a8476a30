namespace Rallatro.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Представляет коллекцию объектов от конкретной балансовой группы (базовый класс, предоставляющий функциональность параметров и вложенных групп).
    /// </summary>
    /// <typeparam name="T">Тип объекта в коллекции</typeparam>
    public class BalanceGroupInternalItemsCollection<T> : ICollection<T>
    {
        /// <summary>
        /// Set by Add, Remove and a non-empty Clear, and reset only by SetUnmodified. Items
        /// themselves are never inspected.
        /// </summary>
        private bool isModified;

        #region Properties

        /// <summary>
        /// Возвращает балансовую группу, к которой относится коллекция.
        /// </summary>
        protected internal BalanceGroup BalanceGroup { get; private set; } = null;

        /// <summary>
        /// Возвращает значение, указывающее, были ли изменены объекты в коллекции после последнего сохранения.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (isModified)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Возвращает количество объектов в коллекции.
        /// </summary>
        public int Count => innerList.Count;

        /// <summary>
        /// Возвращает значение, указывающее, является ли коллекция предназначенной только для чтения.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Derived classes can read this list, for example to find duplicates. Writing to it
        /// directly bypasses CheckItemBeforeAdd and the modified flag.
        /// </summary>
        protected internal List<T> innerList = new List<T>();

        #endregion

        #region Constructors & destructor

        internal BalanceGroupInternalItemsCollection(BalanceGroup balanceGroup)
        {
            this.BalanceGroup = balanceGroup;
        }

        /// <summary>
        /// Initial items are copied without CheckItemBeforeAdd and the collection starts
        /// unmodified. A null array throws.
        /// </summary>
        internal BalanceGroupInternalItemsCollection(BalanceGroup balanceGroup, T[] items)
        {
            this.BalanceGroup = balanceGroup;
            this.innerList.AddRange(items);
        }

        #endregion

        /// <summary>
        /// Hook called by Add before insertion. The base accepts everything; overrides throw to
        /// reject an item.
        /// </summary>
        internal virtual void CheckItemBeforeAdd(T item)
        {
        }

        /// <summary>
        /// Добавляет массив объектов в указанную коллекцию.
        /// </summary>
        /// <param name="collection">
        /// Добавляемые объекты.
        /// </param>
        public void AddRange(IEnumerable<T> collection)
        {
            // Items are added one at a time. If one is rejected, the items before it stay added.
            foreach (var item in collection)
            {
                this.Add(item);
            }
        }


        /// <summary>
        /// Добавляет объект в коллекцию.
        /// </summary>
        /// <param name="item">
        /// Добавляемый объект.
        /// </param>
        public void Add(T item)
        {
            // The check runs before the list changes, so a rejected item leaves the count and the
            // flag as they were.
            CheckItemBeforeAdd(item);

            this.innerList.Add(item);
            this.isModified = true;
        }

        /// <summary>
        /// Очищает коллекцию.
        /// </summary>
        public void Clear()
        {
            if (this.innerList.Count != 0)
            {
                this.innerList.Clear();
                this.isModified = true;
            }
        }

        /// <summary>
        /// Проверяет, находится ли в коллекции указанный объект.
        /// </summary>
        /// <param name="item">
        /// Объект, который требуется найти.
        /// </param>
        /// <returns>
        /// Значение true, если объект найден; в противном случае — значение false.
        /// </returns>
        public bool Contains(T item)
        {
            // A null item throws here, whereas Remove with null simply returns false.
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return this.innerList.Contains(item);
        }


        /// <summary>
        /// Копирует объекты в указанный массив начиная с указанного индекса.
        /// </summary>
        /// <param name="array">
        /// Одномерный массив, в который будут скопированы объекты.
        /// </param>
        /// <param name="arrayIndex">
        /// Позиция, с которой начинается копирование.
        /// </param>
        public void CopyTo(T[] array, int arrayIndex) => this.innerList.CopyTo(array, arrayIndex);

        /// <summary>
        /// Удаляет объект из коллекции.
        /// </summary>
        /// <param name="item">
        /// Объект, который требуется удалить из коллекции.
        /// </param>
        /// <returns>
        /// true, если объект найден и успешно удален; в противном случае — значение false.
        /// Этот метод также возвращает значение false, если объект item не найден в коллекции.
        /// </returns>
        public bool Remove(T item)
        {
            if (innerList.Remove(item))
            {
                this.isModified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Возвращает перечислитель для коллекции.
        /// </summary>
        /// <returns>
        /// Объект, который можно использовать для прохода по коллекции.
        /// </returns>
        public IEnumerator<T> GetEnumerator() => this.innerList.GetEnumerator();

        /// <summary>
        /// Возвращает перечислитель для коллекции.
        /// </summary>
        /// <returns>
        /// Объект, который можно использовать для прохода по коллекции.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator() => this.innerList.GetEnumerator();

        /// <summary>
        /// Clears only the flag and does not touch the items.
        /// </summary>
        internal void SetUnmodified()
        {
            this.isModified = false;
        }
    }
}
