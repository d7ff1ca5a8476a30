using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Administration
{
    /// <summary>
    /// Коллекция групп учетных записей
    /// </summary>
    public class AccountGroupCollection : ICollection<AccountGroup>
    {
        /// <summary>
        /// Unlike AccountCollection, there is no server check. Null and duplicate groups are still
        /// refused.
        /// </summary>
        private List<AccountGroup> innerList = new List<AccountGroup>();

        /// <summary>
        /// Создает пустую коллекцию
        /// </summary>
        public AccountGroupCollection()
        {
        }

        /// <summary>
        /// Создает коллекцию учетных записей
        /// </summary>
        /// <param name="operations">Учетные записи</param>
        public AccountGroupCollection(AccountGroup[] operations)
        {
            // Items are copied without Insert's checks, and IsModified stays false. A null array
            // throws ArgumentNullException.
            innerList.AddRange(operations);
        }

        /// <summary>
        /// Возвращает признак того, что коллекция была изменена и ее необходимо сохранить
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Добавляет в коллекцию учетную запись
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public void Add(AccountGroup item)
        {
            Insert(innerList.Count, item);
        }

        /// <summary>
        /// Добавляет коллекцию учетных записей
        /// </summary>
        /// <param name="items">Учетные записи</param>
        public void AddRange(AccountGroup[] items)
        {
            // Items are added one by one, so a failure leaves the earlier ones in place. For [a,
            // b, a], a and b are added, the collection is marked modified, and the second a
            // throws.
            foreach (AccountGroup item in items)
                Add(item);
        }

        /// <summary>
        /// Вставляет учетную запись в заданную позицию коллекции
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <param name="item">Учетная запись</param>
        public void Insert(int index, AccountGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Duplicates are found with List.Contains, which compares items with Equals.
            if (innerList.Contains(item))
            {
                throw new ArgumentException("Эта учетная запись уже есть в коллекции.", nameof(item));
            }

            innerList.Insert(index, item);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет учетную запись из коллекции
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public bool Remove(AccountGroup item)
        {
            if (innerList.Remove(item))
            {
                IsModified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Удаляет учетную запись из коллекции, расположенную в заданной позиции
        /// </summary>
        /// <param name="index">Индекс</param>
        public void RemoveAt(int index)
        {
            innerList.RemoveAt(index);
            IsModified = true;
        }

        /// <summary>
        /// Очищает коллекцию учетных записей
        /// </summary>
        public void Clear()
        {
            if (innerList.Count != 0)
            {
                innerList.Clear();
                IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает учетную запись, расположенную в заданной позиции коллекции
        /// </summary>
        /// <param name="index">Индекс</param>
        public AccountGroup this[int index]
        {
            get { return innerList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Reassigning an item to its own slot is allowed; the same item at another
                // position is refused.
                int i = innerList.IndexOf(value);
                if (i >= 0 && i != index)
                {
                    throw new ArgumentException("Эта учетная запись уже есть в коллекции.", nameof(value));
                }

                innerList[index] = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Определяет индекс заданной учетной записи в коллекции
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public int IndexOf(AccountGroup item)
        {
            return innerList.IndexOf(item);
        }

        /// <summary>
        /// Проверяет, содержит ли коллекция заданную учетную запись
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public bool Contains(AccountGroup item)
        {
            return innerList.Contains(item);
        }

        /// <summary>
        /// Копирует содержимое коллекции в массив
        /// </summary>
        /// <param name="array">Массив</param>
        /// <param name="arrayIndex">Начальный индекс слотов в массиве, в который следует скопировать содержимое коллекции</param>
        public void CopyTo(AccountGroup[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Преобразовывает коллекцию в массив
        /// </summary>
        public AccountGroup[] ToArray()
        {
            // Returns a copy, so changes to the array do not affect the collection.
            return innerList.ToArray();
        }

        /// <summary>
        /// Возвращает перечислитель для перечисления элементов коллекции
        /// </summary>
        public IEnumerator<AccountGroup> GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        /// <summary>
        /// Internal only; code outside the assembly cannot reset the flag.
        /// </summary>
        internal void SetUnmodified()
        {
            IsModified = false;
        }

        /// <summary>
        /// Возвращает количество записей в коллекции
        /// </summary>
        public int Count
        {
            get { return innerList.Count; }
        }

        /// <summary>
        /// Возвращает true, если коллекция только для чтения, в противном случае - false
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
    }
}
