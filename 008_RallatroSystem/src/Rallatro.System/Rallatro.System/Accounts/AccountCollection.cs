using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Administration
{
    /// <summary>
    /// Коллекция учетных записей
    /// </summary>
    public class AccountCollection : IList<AccountBase>
    {
        /// <summary>
        /// Used only to refuse accounts that belong to another server.
        /// </summary>
        private RallatroServer server;

        private List<AccountBase> innerList = new List<AccountBase>();

        internal AccountCollection(RallatroServer server)
        {
            if (server == null) throw new ArgumentNullException(nameof(server));

            this.server = server;
        }

        /// <summary>
        /// AddRange skips Insert's checks. Nulls, duplicates and accounts from other servers are
        /// accepted here, and IsModified stays false. A null array throws ArgumentNullException.
        /// </summary>
        internal AccountCollection(RallatroServer server, AccountBase[] accounts)
            : this(server)
        {
            innerList.AddRange(accounts);
        }

        /// <summary>
        /// Возвращает признак того, что коллекция была изменена и ее необходимо сохранить
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Добавляет в коллекцию учетную запись
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public void Add(AccountBase item)
        {
            // Appends through Insert, so the null, duplicate and server checks still apply.
            Insert(innerList.Count, item);
        }

        /// <summary>
        /// Вставляет учетную запись в заданную позицию коллекции
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <param name="item">Учетная запись</param>
        public void Insert(int index, AccountBase item)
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

            if (!item.BelongsTo(server))
            {
                throw new ArgumentException("Эта учетная запись принадлежит другому серверу.", nameof(item));
            }

            // An index out of range throws from List.Insert after the checks pass. IsModified is
            // set only when the insert succeeds.
            innerList.Insert(index, item);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет учетную запись из коллекции
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public bool Remove(AccountBase item)
        {
            // Removing an item that is not present returns false and leaves IsModified unchanged.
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
            // An invalid index throws before IsModified is set.
            innerList.RemoveAt(index);
            IsModified = true;
        }

        /// <summary>
        /// Очищает коллекцию учетных записей
        /// </summary>
        public void Clear()
        {
            // Clearing an empty collection does not mark it modified.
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
        public AccountBase this[int index]
        {
            get { return innerList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                int i = innerList.IndexOf(value);

                // Putting the same item back into its own slot is allowed and still marks the
                // collection modified. The same item at another position is refused.
                if (i >= 0 && i != index)
                {
                    throw new ArgumentException("Эта учетная запись уже есть в коллекции.", nameof(value));
                }

                if (!value.BelongsTo(server))
                {
                    throw new ArgumentException("Эта учетная запись принадлежит другому серверу.", nameof(value));
                }

                innerList[index] = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Определяет индекс заданной учетной записи в коллекции
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public int IndexOf(AccountBase item)
        {
            return innerList.IndexOf(item);
        }

        /// <summary>
        /// Проверяет, содержит ли коллекция заданную учетную запись
        /// </summary>
        /// <param name="item">Учетная запись</param>
        public bool Contains(AccountBase item)
        {
            return innerList.Contains(item);
        }

        /// <summary>
        /// Копирует содержимое коллекции в массив
        /// </summary>
        /// <param name="array">Массив</param>
        /// <param name="arrayIndex">Начальный индекс слотов в массиве, в который следует скопировать содержимое коллекции</param>
        public void CopyTo(AccountBase[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает перечислитель для перечисления элементов коллекции
        /// </summary>
        public IEnumerator<AccountBase> GetEnumerator()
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
