using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию сигналов, передаваемых объектом учета.
    /// </summary>
    public class NodeSignalCollection : IList<NodeSignal>
    {
        private Node node;

        /// <summary>
        /// Tracks membership changes only. Item flags are combined in IsModified.
        /// </summary>
        private bool isModified;

        /// <summary>
        /// Получает значение, показывающее, отличается ли данный элемент от соответствующего
        /// существующего объекта на сервере.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (isModified)
                {
                    return true;
                }

                foreach (var item in innerList)
                {
                    if (item.IsModified)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Возвращает количество элементов в коллекции.
        /// </summary>
        public int Count { get { return innerList.Count; } }

        /// <summary>
        /// Возвращает значение, показывающее, является ли коллекция только для чтения.
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        private List<NodeSignal> innerList = new List<NodeSignal>();
        internal NodeSignalCollection(Node node)
        {
            if (node == null) throw new ArgumentNullException("node");

            this.node = node;
        }

        /// <summary>
        /// Signals from list are added without server or duplicate checks and do not mark the
        /// collection modified. A null list throws.
        /// </summary>
        internal NodeSignalCollection(Node node, IEnumerable<NodeSignal> list)
            : this(node)
        {
            if (list == null) throw new ArgumentNullException("list");

            innerList.AddRange(list);
        }

        /// <summary>
        /// Добавляет в конец коллекции элемент.
        /// </summary>
        public void Add(NodeSignal item)
        {
            // Goes through Insert so every addition is validated.
            Insert(innerList.Count, item);
        }

        /// <summary>
        /// Вставляет в коллекцию элемент в заданную текущим индексом позицию.
        /// </summary>
        public void Insert(int index, NodeSignal item)
        {
            if (item == null) throw new ArgumentNullException("item");

            if (!item.BelongsTo(node.Server))
            {
                throw new ArgumentException("Элемент принадлежит другому серверу.", "item");
            }

            // Uniqueness is by Id: a different instance with an Id already present is rejected.
            if (innerList.FirstOrDefault(s => s.Id == item.Id) != null)
            {
                throw new ArgumentException("Такой элемент уже существует в коллекции.", "item");
            }

            // An index outside 0..Count throws here, after the checks, leaving isModified
            // unchanged.
            innerList.Insert(index, item);
            isModified = true;
        }

        /// <summary>
        /// Удаляет первое вхождение элемента из коллекции.
        /// </summary>
        /// <param name="item">Элемент для удаления в коллекции.</param>
        /// <returns>Значение true, если <paramref name="item"/> успешно удален.
        /// В противном случае — значение false. Этот метод также возвращает значение false,
        /// если <paramref name="item"/> не найден в коллекции.</returns>
        public bool Remove(NodeSignal item)
        {
            // Removal uses the element's equality, not the Id match used by Insert and the
            // indexer.
            if (innerList.Remove(item))
            {
                isModified = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Удаляет элемент коллекции с указанным индексом.
        /// </summary>
        public void RemoveAt(int index)
        {
            innerList.RemoveAt(index);
            isModified = true;
        }

        /// <summary>
        /// Удаляет все элементы коллекции.
        /// </summary>
        public void Clear()
        {
            // Clearing an empty collection does not mark it modified.
            if (innerList.Count != 0)
            {
                innerList.Clear();
                isModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает элемент в указанном индексе.
        /// </summary>
        /// <param name="index">Индекс.</param>
        public NodeSignal this[int index]
        {
            get { return innerList[index]; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                if (!value.BelongsTo(node.Server))
                {
                    throw new ArgumentException("Элемент принадлежит другому серверу.", "value");
                }

                // A signal may be written back to the slot that already holds its Id. Only a match
                // at another index is a duplicate.
                var i = FindById(value.Id);
                if (i >= 0 && i != index)
                {
                    throw new ArgumentException(
                        "Такой элемент уже существует в коллекции.", "value");
                }

                innerList[index] = value;
                isModified = true;
            }
        }

        private int FindById(int id)
        {
            for (int i = 0; i < innerList.Count; i++)
            {
                if (innerList[i].Id == id)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Определяет индекс указанного элемента.
        /// </summary>
        /// <param name="item">Объект, индекс которого требуется определить.</param>
        /// <returns>Индекс указанного элемента.</returns>
        public int IndexOf(NodeSignal item)
        {
            // Matches by element equality, not by Id.
            return innerList.IndexOf(item);
        }

        /// <summary>
        /// Определяет, содержится ли указанное значение в коллекции.
        /// </summary>
        /// <param name="item">Объект для проверки.</param>
        /// <returns>true, если <paramref name="item"/> найден в коллекции;
        /// иначе — false.</returns>
        public bool Contains(NodeSignal item)
        {
            return innerList.Contains(item);
        }

        /// <summary>
        /// Копирует полный объект <see cref="NodeSignalCollection"/> в совместимый
        /// одномерный массив, начиная с указанного элемента массива.
        /// </summary>
        /// <param name="array">Одномерный массив <see cref="Array"/>, принимающий
        /// значения, копируемые из объекта <see cref="NodeSignalCollection"/>.
        /// Индексирование массива должно начинаться с нуля.</param>
        /// <param name="arrayIndex">Индекс в массиве <paramref name="array"/>,
        /// с которого начинается копирование.</param>
        public void CopyTo(NodeSignal[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерации по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="IEnumerator{NodeSignal}"/>
        ///, который может использоваться для проверки коллекции.</returns>
        public IEnumerator<NodeSignal> GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        /// <summary>
        /// Clears the item flags as well as the collection's own flag.
        /// </summary>
        internal void SetUnmodified()
        {
            foreach (var item in innerList) item.SetUnmodified();

            isModified = false;
        }
    }
}
