using Rallatro.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Коллекция дополнительных параметров объекта учета.
    /// </summary>
    /// <remarks>
    /// Данная коллекция полностью реализует интерфейс IDictionary&lt;String, String&gt;. Ключами являются идентификаторы параметров объектов учета.
    /// </remarks>
    public sealed class NodeAttributeCollection : IDictionary<String, String>
    {
        #region Properties

        /// <summary>
        /// Values keyed by parameter code. Every mutating member updates this dictionary first and
        /// sets IsModified only afterwards, so a call that throws (duplicate code, null key) leaves
        /// the flag as it was.
        /// </summary>
        private Dictionary<String, String> innerDictionary = new Dictionary<String, String>();

        /// <summary>
        /// Объект учета, которому принадлежит коллекция.
        /// </summary>
        private Node node;

        /// <summary>
        /// Значение, указывающее, изменилась ли коллекция.
        /// </summary>
        public Boolean IsModified
        {
            // Set to true by Add, by the indexer setter, by a successful Remove and by a Clear
            // that removes something. Only SetUnmodified resets it.
            get;
            private set;
        }

        #endregion

        #region ICollection Properties

        /// <summary>
        /// Получает коллекцию идентификаторов параметров объекта учета.
        /// </summary>
        public ICollection<string> Keys
        {
            get { return innerDictionary.Keys; }
        }

        /// <summary>
        /// Получает коллекцию значений параметров объекта учета.
        /// </summary>
        public ICollection<string> Values
        {
            get { return innerDictionary.Values; }
        }

        /// <summary>
        /// Получает количество элементов, содержащихся в коллекции.
        /// </summary>
        /// <value>Количество элементов, содержащихся в коллекции.</value>
        public int Count
        {
            get { return innerDictionary.Count; }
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
        /// Инициализация для нового объекта учета.
        /// </summary>
        /// <param name="node">Объект учета.</param>
        internal NodeAttributeCollection(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            this.node = node;
        }

        /// <summary>
        /// Инициализация для редактируемого объекта учета.
        /// </summary>
        /// <param name="node">Объект учета.</param>
        /// <param name="nodeAttributes">Ответ сервера с информацией о параметрах объекта учета.</param>
        internal NodeAttributeCollection(Node node, IEnumerable<NodeCustomAttribute> nodeAttributes)
            : this(node)
        {
            if (nodeAttributes == null)
            {
                throw new ArgumentNullException(nameof(nodeAttributes));
            }

            // Loaded values do not set IsModified, so a collection freshly built from a server
            // response reports no changes. A repeated Code in the response throws from
            // Dictionary.Add, and no collection is constructed.
            foreach (var item in nodeAttributes)
            {
                innerDictionary.Add(item.Code, item.Value);
            }
        }

        #endregion

        #region IDictionary Members

        /// <summary>
        /// Добавляет значение параметра объекта учета.
        /// </summary>
        /// <param name="code">Идентификатор параметра объекта учета.</param>
        /// <param name="value">Значение параметра объекта учета.</param>
        public void Add(String code, String value)
        {
            // Null values are rejected, so every stored value is non-null. A null or already
            // present code still throws, from Dictionary.Add.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            innerDictionary.Add(code, value);
            IsModified = true;
        }

        #endregion

        #region ICollection Members

        void ICollection<KeyValuePair<String, String>>.Add(KeyValuePair<String, String> item)
        {
            // The same non-null value rule as Add(code, value), applied to callers that go through
            // ICollection.
            if (item.Value == null)
            {
                throw new ArgumentNullException("item.Value");
            }

            innerDictionary.Add(item.Key, item.Value);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет значение параметра объекта учета из коллекции.
        /// </summary>
        /// <param name="code">Идентификатор параметра объекта учета.</param>
        /// <returns>Возвращает <value>true</value>, если значение параметра объекта учета было успешно удалено из коллекции; в противном случае возвращает <value>false</value>.</returns>
        public Boolean Remove(String code)
        {
            if (innerDictionary.Remove(code))
            {
                IsModified = true;
                return true;
            }

            return false;
        }

        Boolean ICollection<KeyValuePair<String, String>>.Remove(KeyValuePair<String, String> item)
        {
            // Removes only when both the key and the value equal a stored pair. A matching key
            // with a different value returns false and leaves IsModified unchanged.
            if (((ICollection<KeyValuePair<String, String>>)innerDictionary).Remove(item))
            {
                IsModified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Удаляет все значения параметров объекта учета.
        /// </summary>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>true</value>.</remarks>
        public void Clear()
        {
            // Clearing an empty collection does nothing and does not mark it as modified.
            if (innerDictionary.Count != 0)
            {
                innerDictionary.Clear();
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает значение параметра объекта учета, соответствующее указанному ключу.
        /// </summary>
        /// <param name="code">Идентификатор параметра объекта учета.</param>
        /// <returns>Значение параметра объекта учета.</returns>
        public String this[String code]
        {
            // Throws KeyNotFoundException for an unknown code. Use TryGetValue or ContainsKey to
            // probe.
            get { return innerDictionary[code]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Unlike Add, an existing code is overwritten rather than rejected. The collection
                // is marked modified even when the new value equals the old one.
                innerDictionary[code] = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Определяет, содержится ли в коллекции указанное значение параметра объекта учета.
        /// </summary>
        /// <param name="code">Идентификатор параметра объекта учета.</param>
        /// <returns>Возвращает <value>true</value>, если коллекция содержит параметр указанного объекта; в противном случае возвращает <value>false</value>.</returns>
        public Boolean ContainsKey(String code)
        {
            return innerDictionary.ContainsKey(code);
        }

        Boolean ICollection<KeyValuePair<string, string>>.Contains(KeyValuePair<string, string> item)
        {
            // Matches only when a stored pair has both an equal key and an equal value.
            return innerDictionary.Contains(item);
        }

        /// <summary>
        /// Получает значение параметра объекта учета, связанное с указанным ключом.
        /// </summary>
        /// <param name="code">Идентификатор параметра объекта учета.</param>
        /// <param name="value">Содержит значение параметра объекта учета, связанное с указанным ключом, если ключ был найден; в противном случае содержит <code>null</code>.</param>
        /// <returns>Возвращает <value>true</value> если коллекция содержит параметр с указанным ключом; в противном случае возвращает <value>false</value>.</returns>
        public Boolean TryGetValue(String code, out String value)
        {
            return innerDictionary.TryGetValue(code, out value);
        }

        /// <summary>
        /// Сбрасывает признак изменения коллекции.
        /// </summary>
        /// <remarks>При выполнении данного метода состояние коллекции (значение свойства <see cref="IsModified"/>) изменяется на <value>false</value>.</remarks>
        internal void SetUnmodified()
        {
            // This is the only way to set IsModified back to false. It is internal, so public
            // callers cannot reset the flag.
            IsModified = false;
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Copying does not affect IsModified.
        /// </summary>
        void ICollection<KeyValuePair<string, string>>.CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, string>>)innerDictionary).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерацию по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="T:System.Collections.IEnumerator"/>, который может осуществлять итерацию по коллекции.</returns>
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return innerDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return innerDictionary.GetEnumerator();
        }

        #endregion
    }
}
