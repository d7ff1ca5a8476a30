using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core
{
    using Administration;

    /// <summary>
    /// Коллекция объектов учета задания на формирование отчета.
    /// </summary>
    /// <remarks>Данная коллекция полностью реализует интерфейс IList&lt;Node&gt;.</remarks>
    public class NodeCollection : IList<Node>
    {
        #region Fields

        /// <summary>
        /// Order matters: Insert and the indexer place nodes at explicit positions. Nodes added
        /// through Insert or the indexer are never null, appear at most once, and belong to the
        /// task's server.
        /// </summary>
        List<Node> innerList = new List<Node>();
        
        /// <summary>
        /// Задание формирования отчета, которому принадлежит коллекция.
        /// </summary>
        private ReportGeneratingTask task;

        #endregion

        #region Properties

        /// <summary>
        /// Значение, указывающее, изменилась ли коллекция.
        /// </summary>
        public bool IsModified
        {
            // Set by every successful mutation. Only SetUnmodified resets it.
            get;
            private set;
        }

        #endregion

        #region ICollection Properties

        /// <summary>
        /// Получает количество элементов, содержащихся в коллекции.
        /// </summary>
        /// <value>Количество элементов, содержащихся в коллекции.</value>
        public int Count
        {
            get { return innerList.Count; }
        }

        /// <summary>
        /// Получает значение, указывающее, является ли текущая коллекция доступной только для чтения.
        /// </summary>
        /// <value>Возвращает <value>false</value>.</value>
        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Инициализация для нового задания на формирование отчета.
        /// </summary>
        /// <param name="task">Задание на формирование отчета</param>
        internal NodeCollection(ReportGeneratingTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            this.task = task;
        }

        /// <summary>
        /// Инициализация для редактируемого задания на формирование отчета.
        /// </summary>
        /// <param name="task">Задание на формирование отчета</param>
        /// <param name="nodes">Объекты учета задания на формирование отчета.</param>
        internal NodeCollection(ReportGeneratingTask task, Node[] nodes)
            : this(task)
        {
            // The initial nodes bypass the null, duplicate and server checks in Insert and do not
            // set IsModified. A null array throws from AddRange.
            innerList.AddRange(nodes);
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Добавляет объект учета в конец коллекции.
        /// </summary>
        /// <param name="item">Добавляемый объект учета.</param>
        public void Add(Node item)
        {
            // Routing Add through Insert keeps the null, duplicate and server checks in one place.
            Insert(this.innerList.Count, item);
        }

        /// <summary>
        /// Вставляет объект учета в определенную позицию коллекции.
        /// </summary>
        /// <param name="index">Индекс, позиция <paramref name="item"/>.</param>
        /// <param name="item">Вставляемый объект учета.</param>
        public void Insert(int index, Node item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Duplicates are detected with List.Contains, so Node's Equals decides what counts as
            // the same node.
            if (innerList.Contains(item))
            {
                throw new ArgumentException("Этот объект учета уже есть в коллекции.", nameof(item));
            }

            // The task's server is the reference. A node obtained from a different server is
            // rejected before the list changes.
            if (!item.BelongsTo(task.Server))
            {
                throw new ArgumentException("Этот объект учета принадлежит другому серверу.", nameof(item));
            }

            // An index outside 0..Count throws ArgumentOutOfRangeException here, before IsModified
            // is set.
            innerList.Insert(index, item);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет объект учета из коллекции.
        /// </summary>
        /// <param name="item">Объект учета, который требуется удалить.</param>
        /// <returns>Возвращает <value>true</value>, если <paramref name="item"/> был успешно удален из коллекции; в противном случае возвращает <value>false</value>.</returns>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public bool Remove(Node item)
        {
            if (innerList.Remove(item))
            {
                IsModified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Удаляет объект учета по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс удаляемого объекта учета.</param>
        /// <seealso cref="IList.RemoveAt(int)"/>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public void RemoveAt(int index)
        {
            // An invalid index throws before the flag is set, so a failed call does not mark the
            // collection.
            innerList.RemoveAt(index);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет все объекты учета из коллекции.
        /// </summary>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public void Clear()
        {
            // Clearing an empty collection does nothing and leaves IsModified unchanged.
            if (innerList.Count != 0)
            {
                innerList.Clear();
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает объект учета по указанному индексу.
        /// </summary>
        /// <seealso cref="IList.this[int]"/>
        public Node this[int index]
        {
            get { return innerList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Assigning a node to the slot it already occupies is allowed (i == index) and
                // still marks the collection modified. The same node at any other slot is
                // rejected, which keeps entries unique.
                Int32 i = innerList.IndexOf(value);
                if (i >= 0 && i != index)
                {
                    throw new ArgumentException("Этот объект учета уже есть в коллекции.", nameof(value));
                }

                if (!value.BelongsTo(task.Server))
                {
                    throw new ArgumentException("Этот объект учета принадлежит другому серверу.", nameof(value));
                }

                innerList[index] = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Определяет индекс конкретного объекта учета в коллекции.
        /// </summary>
        /// <param name="item">Объект учета, индекс которого требуется определить.</param>
        /// <returns>Индекс объекта <paramref name="item"/>, если он найден в коллекции; в противном случае — значение -1.</returns>
        public int IndexOf(Node item)
        {
            return innerList.IndexOf(item);
        }

        /// <summary>
        /// Определяет, содержится ли указанный объект учета в коллекции.
        /// </summary>
        /// <param name="item">Требуемый объект учета.</param>
        /// <returns>Возвращает <value>true</value>, если объект <paramref name="item"/> найден в коллекции; в противном случае возвращает <value>false</value>.</returns>
        public bool Contains(Node item)
        {
            return innerList.Contains(item);
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// Копирует содержимое коллекции в отсчитываемый от нуля одномерный массив, начиная с указанного индекса массива.
        /// </summary>
        /// <param name="array">Массив, в который копируется содержимое коллекции. Массив должен иметь отсчитываемую от нуля индексацию.</param>
        /// <param name="arrayIndex">Отсчитываемый от нуля индекс в <paramref name="array"/>, с которого начинается процесс копирования.</param>
        public void CopyTo(Node[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерацию по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="T:System.Collections.IEnumerator"/>, который может осуществлять итерацию по коллекции.</returns>
        public IEnumerator<Node> GetEnumerator()
        {
            // The List enumerator is a struct, so this cast boxes it. Modifying the collection
            // during enumeration invalidates it.
            return (IEnumerator<Node>)innerList.GetEnumerator();
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерацию по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="T:System.Collections.IEnumerator"/>, который может осуществлять итерацию по коллекции.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)innerList.GetEnumerator();
        }

        /// <summary>
        /// Сбрасывает признак изменения коллекции.
        /// </summary>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>false</value>.</remarks>
        internal void SetUnmodified()
        {
            // This is the only way to set IsModified back to false.
            IsModified = false;
        }

        #endregion
    }
}
