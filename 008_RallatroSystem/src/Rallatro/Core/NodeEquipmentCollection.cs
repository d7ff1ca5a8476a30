using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core
{
    /// <summary>
    /// Коллекция присоединенного объекту учета оборудования.
    /// </summary>
    /// <remarks>Данная коллекция полностью реализует интерфейс ICollection&lt;Equipment&gt;.</remarks>
    public class NodeEquipmentCollection : ICollection<Equipment>
    {
        #region Fields

        /// <summary>
        /// Объект учета, которому принадлежит коллекция.
        /// </summary>
        private Node node;

        /// <summary>
        /// Хранилище членов коллекции.
        /// </summary>
        private List<Equipment> innerList = new List<Equipment>();

        /// <summary>
        /// Значение, указывающее, изменился ли состав коллекции.
        /// </summary>
        private Boolean isModified;

        #endregion

        #region Properties

        /// <summary>
        /// Значение, указывающее, изменилась ли коллекция или входящее в нее оборудование.
        /// </summary>
        public Boolean IsModified
        {
            // Reports true when the set of items changed or when any contained Equipment reports
            // its own changes. Every read walks all items.
            get
            {
                if(isModified)
                {
                    return true;
                }

                foreach(Equipment equipment in innerList)
                {
                    if(equipment.IsModified)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Инициализация для нового объекта учета.
        /// </summary>
        /// <param name="node">Объект учета.</param>
        internal NodeEquipmentCollection(Node node)
        {
            if(node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            this.node = node;
        }

        /// <summary>
        /// Инициализация для редактируемого объекта учета.
        /// </summary>
        /// <param name="node">Объект учета.</param>
        /// <param name="items">Присоединенного объекту учета оборудования.</param>
        internal NodeEquipmentCollection(Node node, Equipment[] items)
            : this(node)
        {
            // A null array is rejected. The items themselves are not checked for null, duplicates
            // or server, and loading them does not set isModified.
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            innerList.AddRange(items);
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// Добавляет указанное оборудование к объекту учета.
        /// </summary>
        /// <param name="item">Присоединяемое к объекту учета оборудование.</param>
        public void Add(Equipment item)
        {
            // If AddInternal throws, isModified keeps its previous value. It is set only after the
            // item has actually been stored.
            AddInternal(item);
            isModified = true;
        }

        /// <summary>
        /// Входная точка для внутреннего использования.
        /// </summary>
        /// <param name="item"></param>
        internal void AddInternal(Equipment item)
        {
            // Same validation as Add: null items, duplicates (by Equipment equality) and equipment
            // from another server throw before anything is stored.
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (innerList.Contains(item))
            {
                throw new ArgumentException("Это оборудование уже есть в коллекции.", nameof(item));
            }

            // Membership is checked against the owning node's server.
            if (!item.BelongsTo(node.Server))
            {
                throw new ArgumentException("Это оборудование принадлежит другому серверу.", nameof(item));
            }

            innerList.Add(item);
            // НЕ устанавливаем как изменившуюся.
        }

        /// <summary>
        /// Удаляет все элементы коллекции.
        /// </summary>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public void Clear()
        {
            // Clearing an empty collection does nothing and leaves isModified unchanged.
            if (innerList.Count != 0)
            {
                innerList.Clear();
                isModified = true;
            }
        }

        /// <summary>
        /// Определяет, содержится ли оборудование в коллекции.
        /// </summary>
        public Boolean Contains(Equipment item)
        {
            // Contains rejects null with ArgumentNullException, whereas Remove(null) simply
            // returns false.
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return innerList.Contains(item);
        }

        /// <summary>
        /// Копирует содержимое коллекции в <see cref="System.Array"/>, начиная с указанного индекса.
        /// </summary>
        /// <param name="array">Массив, в который копируется содержимое коллекции. Массив должен иметь нумерацию, начинающуюся с нуля.</param>
        /// <param name="arrayIndex">Индекс массива, начиная с которого должно производиться копирование.</param>
        public void CopyTo(Equipment[] array, Int32 arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Получает количество элементов, содержащихся в коллекции.
        /// </summary>
        public Int32 Count
        {
            get { return innerList.Count; }
        }

        /// <summary>
        /// Получает значение, указывающее, является ли текущая коллекция доступной только для чтения.
        /// </summary>
        /// <value>Возвращает <value>false</value>.</value>
        public Boolean IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Удаляет указанное оборудование из коллекции.
        /// </summary>
        /// <param name="item">Присоединенное к объекту учета оборудование, которое необходимо удалить.</param>
        /// <returns><value>true</value>, если оборудование успешно удаленно из коллекции.</returns>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public Boolean Remove(Equipment item)
        {
            if (innerList.Remove(item))
            {
                isModified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерацию по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="T:System.Collections.IEnumerator"/>, который может осуществлять итерацию по коллекции.</returns>
        public IEnumerator<Equipment> GetEnumerator()
        {
            return (IEnumerator<Equipment>)innerList.GetEnumerator();
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерацию по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="T:System.Collections.IEnumerator"/>, который может осуществлять итерацию по коллекции.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        /// <summary>
        /// Сбрасывает признак изменения коллекции.
        /// </summary>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>false</value>.</remarks>
        internal void SetUnmodified()
        {
            // Resets only the collection's own flag. IsModified still returns true while any
            // contained Equipment reports changes.
            isModified = false;
        }

        #endregion
    }
}
