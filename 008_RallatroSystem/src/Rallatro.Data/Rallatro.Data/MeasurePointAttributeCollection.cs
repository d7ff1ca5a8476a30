using Rallatro.Models;
using Rallatro.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию пользовательских атрибутов точки учёта
    /// </summary>
    public sealed class MeasurePointAttributeCollection : IDictionary<String, String>
    {

        /// <summary>
        /// Возвращает значение, изменена ли коллекция атрибутов
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// The dictionary uses the default case-sensitive comparer, so codes that differ only in
        /// letter case are separate attributes. Keys and Values return live views of it, not
        /// copies, so they reflect later changes.
        /// </summary>
        Dictionary<String, String> innerDictionary = new Dictionary<string, string>();


        /// <summary>
        /// Возвращает коллекцию ключей коллекции атрибутов точки учёта, 
        /// которые содержат код атрибута.
        /// </summary>
        /// <returns>Ключ коллекции, который содержит код атрибута</returns>
        public ICollection<string> Keys
        {
            get { return innerDictionary.Keys; }
        }

        /// <summary>
        /// Возвращает коллекцию значений атрибутов точки учёта
        /// </summary>
        /// <returns>Значение атрибута в коллекции</returns>
        public ICollection<string> Values
        {
            get { return innerDictionary.Values; }
        }

        /// <summary>
        /// Возвращает количество атрибутов точки учёта в коллекции
        /// </summary>
        /// <returns>Число атрибутов точки учёта, содержащихся в коллекции</returns>
        public int Count
        {
            get { return innerDictionary.Count; }
        }

        /// <summary>
        /// Возвращает значение, указывающее, является ли коллекция только для чтения
        /// </summary>
        /// <returns>значение false, если коллекция является коллекцией для чтения и записи; в противном случае — true.</returns>
        public bool IsReadOnly
        {
            get { return false; }
        }


        /// <summary>
        /// Создаёт пустую коллекцию атрибутов точки учёта
        /// </summary>
        internal MeasurePointAttributeCollection()
        {

        }


        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="measurePointAttributes">Пользовательские атрибуты точки учёта</param>
        internal MeasurePointAttributeCollection(MeasurePointCustomAttribute[] measurePointAttributes)
        {
            if (measurePointAttributes == null)
                throw new ArgumentNullException("measurePointAttributes");

            // Codes are deduplicated first because Dictionary.Add throws on a repeated key.
            // Loading from stored attributes leaves IsModified false.
            foreach (var attr in measurePointAttributes.Distinct(x => x.Code))
                innerDictionary.Add(attr.Code, attr.Value);
        }


        /// <summary>
        /// Добавляет пользовательский атрибут к точке учёта
        /// </summary>
        /// <param name="code">Код добавляемого пользовательского атрибута</param>
        /// <param name="value">Значение добавляемого пользовательского атрибута</param>
        public void Add(String code, String value)
        {
            // Null values are rejected here, in the indexer setter and in the pair Add, so a
            // stored value is never null. A duplicate code makes the dictionary throw before
            // IsModified is set.
            if (value == null)
                throw new ArgumentNullException("value");

            innerDictionary.Add(code, value);
            IsModified = true;
        }

        /// <summary>
        /// The explicit pair Add keeps the same non-null rule for callers that see the collection
        /// only as ICollection of pairs.
        /// </summary>
        void ICollection<KeyValuePair<string, string>>.Add(KeyValuePair<string, string> item)
        {
            if (item.Value == null)
                throw new ArgumentNullException("Value");

            ((ICollection<KeyValuePair<string, string>>)innerDictionary).Add(item);
            IsModified = true;
        }

        /// <summary>
        /// Удаляет пользовательский атрибут с заданным кодом из коллекции
        /// </summary>
        /// <param name="code">Код атрибута</param>
        /// <returns>Значение true, если атрибут успешно удален; в противном случае — false</returns>
        public bool Remove(String code)
        {
            // The collection is marked modified only when a code was actually removed. Removing a
            // code that is not present changes nothing.
            if (innerDictionary.Remove(code))
            {
                IsModified = true;
                return true;
            }

            return false;
        }

        bool ICollection<KeyValuePair<string, string>>.Remove(KeyValuePair<string, string> item)
        {
            // A pair is removed only when both its code and its value match an entry.
            if (((ICollection<KeyValuePair<string, string>>)innerDictionary).Remove(item))
            {
                IsModified = true;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Очищает коллекцию атрибутов точки учёта
        /// </summary>
        public void Clear()
        {
            // Clearing an empty collection does not mark it modified.
            if (innerDictionary.Count != 0)
            {
                innerDictionary.Clear();
                IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задаёт пользовательский атрибут с указанным кодом точки учёта
        /// </summary>
        /// <param name="code">Код пользовательского атрибут</param>
        /// <returns>Значение пользовательского атрибута точки учёта, хранящегося в свойстве Rallatro.Core.MeasurePointAttributeCollection.Value</returns>
        public String this[String code]
        {
            // A missing code throws KeyNotFoundException. TryGetValue is the non-throwing way to
            // read.
            get { return innerDictionary[code]; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                // This adds a missing code or replaces an existing one. Either way it marks the
                // collection modified, even when the new value equals the old one.
                innerDictionary[code] = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Определяет, содержит ли коллекция пользовательских атрибутов точки учёта пользовательский атрибут с указанным кодом.
        /// </summary>
        /// <param name="code">Код искомого пользоватльского атрибута</param>
        /// <returns>true, если коллекция содержит пользовательский атрибут с указанным кодом; в противном случае — false</returns>
        public bool ContainsKey(String code)
        {
            return innerDictionary.ContainsKey(code);
        }

        bool ICollection<KeyValuePair<string, string>>.Contains(KeyValuePair<string, string> item)
        {
            return ((ICollection<KeyValuePair<string, string>>)innerDictionary).Contains(item);
        }

        /// <summary>
        /// Пытается получить значение, соответствующее ключу код с коллекции измерительных точек
        /// </summary>
        /// <param name="code">Код с коллекции измерительных точек</param>
        /// <param name="value">Значение, связанное с ключом</param>
        /// <returns>Значение true, если коллекция содержит пользовательский атрибут с указанным кодом, в противном случае — false</returns>
        public bool TryGetValue(String code, out String value)
        {
            return innerDictionary.TryGetValue(code, out value);
        }


        /// <summary>
        /// Устанавливает свойство <see cref="IsModified"/> в значение false
        /// </summary>
        internal void SetUnmodified()
        {
            // Only the assembly can reset the flag. The public members of this class only ever
            // raise it.
            IsModified = false;
        }

        void ICollection<KeyValuePair<string, string>>.CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, string>>)innerDictionary).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает перечислитель, осуществляющий перебор элементов коллекции
        /// </summary>
        /// <returns>перечислитель, осуществляющий перебор элементов коллекции</returns>
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return ((IEnumerable<KeyValuePair<string, string>>)innerDictionary).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return innerDictionary.GetEnumerator();
        }
    }
}
