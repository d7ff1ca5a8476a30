using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core
{
    /// <summary>
    /// Коллекция групп объектов учета.
    /// </summary>
    /// <remarks>Данная коллекция полностью реализует интерфейс IList&lt;NodeGroup&gt;.</remarks>
    public class NodeGroupCollection : IList<NodeGroup>
    {
        #region Fields

        /// <summary>
        /// Хранилище членов коллекции.
        /// </summary>
        private List<NodeGroup> _innerList = new List<NodeGroup>();

        /// <summary>
        /// Объект учета, которому принадлежит коллекция.
        /// </summary>
        private Node _node;

        #endregion

        #region Properties

        /// <summary>
        /// Значение, указывающее, изменилась ли коллекция.
        /// </summary>
        public Boolean IsModified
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
        public Int32 Count
        {
            get { return _innerList.Count; }
        }

        /// <summary>
        /// Получает значение, указывающее, является ли текущая коллекция доступной только для чтения.
        /// </summary>
        /// <value>Возвращает <value>false</value>.</value>
        public Boolean IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Создает новый экземпляр класса <see cref="NodeGroupCollection"/> с указанными <see cref="NodeGroup">группами объектов учета</see>.
        /// </summary>
        /// <param name="nodeGroups">
        /// Группы объектов учета, которыми будет заполнена коллекция вновь созданного экземпляра класса.
        /// </param>
        internal NodeGroupCollection(NodeGroup[] nodeGroups)
        {
            if (nodeGroups == null)
            {
                throw new ArgumentNullException(nameof(nodeGroups));
            }

            // This constructor leaves _node null, so the indexer setter skips its server check.
            // The initial groups are not validated and do not set IsModified.
            _innerList.AddRange(nodeGroups);
        }

        /// <summary>
        /// Инициализация для нового объекта учета.
        /// </summary>
        /// <param name="node">Объект учета.</param>
        internal NodeGroupCollection(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            this._node = node;
        }

        /// <summary>
        /// Инициализация для редактируемого объекта учета.
        /// </summary>
        /// <param name="node">Объект учета.</param>
        /// <param name="nodeGroups">Группы объектов учета.</param>
        internal NodeGroupCollection(Node node, NodeGroup[] nodeGroups)
            : this(node)
        {
            // The initial groups are added without the null or duplicate checks and do not set
            // IsModified.
            this._innerList.AddRange(nodeGroups);
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Добавляет группу объектов учета в конец коллекции.
        /// </summary>
        /// <param name="item">Добавляемая группа объектов учета.</param>
        public void Add(NodeGroup item)
        {
            // Routing Add through Insert keeps its validation in one place.
            Insert(this._innerList.Count, item);
        }

        /// <summary>
        /// Вставляет группу объектов учета в определенную позицию коллекции.
        /// </summary>
        /// <param name="index">Индекс, позиция <paramref name="item"/>.</param>
        /// <param name="item">Вставляемая группа объектов учета.</param>
        public void Insert(Int32 index, NodeGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Duplicates are detected with NodeGroup equality. Insert checks only null and
            // duplicates; the server check applies in the indexer setter.
            if (_innerList.Contains(item))
            {
                throw new ArgumentException("Эта группа объектов уже есть в коллекции.", nameof(item));
            }

            // An index outside 0..Count throws here, before IsModified is set.
            _innerList.Insert(index, item);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет группу объектов учета из коллекции.
        /// </summary>
        /// <param name="item">Группа объектов учета, которую необходимо удалить.</param>
        /// <returns>Возвращает <value>true</value>, если <paramref name="item"/> был успешно удален из коллекции; в противном случае возвращает <value>false</value>.</returns>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public Boolean Remove(NodeGroup item)
        {
            if (_innerList.Remove(item))
            {
                IsModified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Удаляет группу объектов учета по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс удаляемой группы объектов учета.</param>
        /// <seealso cref="IList.RemoveAt(int)"/>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public void RemoveAt(Int32 index)
        {
            // An invalid index throws before the flag is set, so a failed call does not mark the
            // collection.
            _innerList.RemoveAt(index);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет все группы объектов учета из коллекции.
        /// </summary>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public void Clear()
        {
            // Clearing an empty collection does nothing and leaves IsModified unchanged.
            if (_innerList.Count != 0)
            {
                _innerList.Clear();
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает группу объектов учета по указанному индексу.
        /// </summary>
        /// <seealso cref="IList.this[int]"/>
        public NodeGroup this[Int32 index]
        {
            get
            {
                return _innerList[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Assigning a group to the slot it already occupies is allowed and still marks the
                // collection modified. The same group at another slot is rejected.
                Int32 i = _innerList.IndexOf(value);
                if (i >= 0 && i != index)
                {
                    throw new ArgumentException("Эта группа объектов уже есть в коллекции.", nameof(value));
                }

                // The server rule applies only when the collection belongs to a node, since _node
                // is null otherwise.
                if (_node != null && !value.BelongsTo(_node.Server))
                {
                    throw new ArgumentException("Эта группа объектов принадлежит другому серверу.", nameof(value));
                }

                _innerList[index] = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Определяет индекс конкретной группы объектов учета в коллекции.
        /// </summary>
        /// <param name="item">Группа объектов учета, индекс которой требуется определить.</param>
        /// <returns>Индекс <paramref name="item"/>, если он найден в коллекции; в противном случае — значение -1.</returns>
        public Int32 IndexOf(NodeGroup item)
        {
            return _innerList.IndexOf(item);
        }

        /// <summary>
        /// Определяет, содержится ли указанная группа объектов учета в коллекции.
        /// </summary>
        /// <param name="item">Требуемая группа объектов учета.</param>
        /// <returns>Возвращает <value>true</value>, если <paramref name="item"/> найден в коллекции; в противном случае возвращает <value>false</value>.</returns>
        public Boolean Contains(NodeGroup item)
        {
            return _innerList.Contains(item);
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// Копирует содержимое коллекции в отсчитываемый от нуля одномерный массив, начиная с указанного индекса массива.
        /// </summary>
        /// <param name="array">Массив, в который копируется содержимое коллекции. Массив должен иметь отсчитываемую от нуля индексацию.</param>
        /// <param name="arrayIndex">Отсчитываемый от нуля индекс в <paramref name="array"/>, с которого начинается процесс копирования.</param>
        public void CopyTo(NodeGroup[] array, Int32 arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерацию по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="T:System.Collections.IEnumerator"/>, который может осуществлять итерацию по коллекции.</returns>
        public IEnumerator<NodeGroup> GetEnumerator()
        {
            // The List enumerator is a struct, so this cast boxes it. Modifying the collection
            // during enumeration invalidates it.
            return (IEnumerator<NodeGroup>)_innerList.GetEnumerator();
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерацию по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="T:System.Collections.IEnumerator"/>, который может осуществлять итерацию по коллекции.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)_innerList.GetEnumerator();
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
