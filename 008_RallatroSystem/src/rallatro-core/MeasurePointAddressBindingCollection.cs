/*
 * Keeps a measure point's register address bindings on top of an inner Dictionary and adds change
 * tracking. Each binding is keyed by a (data parameter, device data type) pair. Structural edits
 * raise a private flag, and IsModified also reports true when any stored binding reports its own
 * change. SetUnmodified clears both levels. Null bindings are rejected on every insert path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Data;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию привязок точки учета к адресам регистров устройства учета.
    /// </summary>
    public class MeasurePointAddressBindingCollection
        : IDictionary<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>
    {
        /// <summary>
        /// Set only by structural changes to the dictionary; changes inside a binding are tracked
        /// by the binding itself and combined in IsModified.
        /// </summary>
        private bool isModified;

        /// <summary>
        /// Tuple keys compare by their components, so a new Tuple with the same parameter and data
        /// type finds an existing entry.
        /// </summary>
        private Dictionary<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding> innerDictionary =
            new Dictionary<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>();

        public MeasurePointAddressBinding this[Tuple<DataParameter, DeviceDataType> key]
        {
            get
            {
                return innerDictionary[key];
            }
            set
            {
                // Assigning to an existing key replaces the binding and marks the collection
                // modified, even if the same instance is assigned again.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                innerDictionary[key] = value;
                isModified = true;
            }
        }


        public int Count
        {
            get
            {
                return innerDictionary.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public ICollection<Tuple<DataParameter, DeviceDataType>> Keys
        {
            get
            {
                return innerDictionary.Keys;
            }
        }

        public ICollection<MeasurePointAddressBinding> Values
        {
            get
            {
                return innerDictionary.Values;
            }
        }

        /// <summary>
        /// Unlike the indexer, Add throws ArgumentException from the inner dictionary on a
        /// duplicate key; the flag is then left unchanged because the exception comes first.
        /// </summary>
        public void Add(Tuple<DataParameter, DeviceDataType> key, MeasurePointAddressBinding value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            innerDictionary.Add(key, value);
            isModified = true;
        }

        public void Clear()
        {
            // Clearing an already empty collection leaves the flag untouched, so it does not count
            // as a change.
            if (innerDictionary.Count > 0)
            {
                innerDictionary.Clear();
                isModified = true;
            }
        }

        public bool Remove(Tuple<DataParameter, DeviceDataType> key)
        {
            bool result = innerDictionary.Remove(key);

            // Removing a missing key returns false and is not counted as a change.
            if (result)
            {
                isModified = true;
            }

            return result;
        }

        public bool ContainsKey(Tuple<DataParameter, DeviceDataType> key)
        {
            return innerDictionary.ContainsKey(key);
        }

        public bool TryGetValue(Tuple<DataParameter, DeviceDataType> key, out MeasurePointAddressBinding value)
        {
            return innerDictionary.TryGetValue(key, out value);
        }

        void ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>.Add(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding> item)
        {
            // Same null rule as Add, reported under the name item.Value; a duplicate key throws
            // from the inner dictionary before the flag is set.
            if (item.Value == null)
            {
                throw new ArgumentNullException("item.Value");
            }

            ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>)innerDictionary).Add(item);
            isModified = true;
        }

        bool ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>.Remove(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding> item)
        {
            // This pair form removes only when the stored binding equals the given one under the
            // default comparer, not just when the key matches.
            bool result = ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>)innerDictionary).Remove(item);

            if (result)
            {
                isModified = true;
            }

            return result;
        }

        bool ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>.Contains(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding> item)
        {
            return ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>)innerDictionary).Contains(item);
        }

        void ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>.CopyTo(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>)innerDictionary).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>> GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointAddressBinding>>)innerDictionary).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return innerDictionary.GetEnumerator();
        }

        public bool IsModified
        {
            get
            {
                if (isModified)
                {
                    return true;
                }

                // Walks every stored binding, so the cost grows with the count; for example a
                // binding whose Multiplier was set after it was added makes this return true while
                // the private flag is still false.
                foreach (var item in innerDictionary.Values)
                {
                    if (item.IsModified)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        internal void SetUnmodified()
        {
            // Resets each binding before the own flag; after this IsModified stays false until the
            // next edit.
            foreach (var item in innerDictionary.Values)
            {
                item.SetUnmodified();
            }

            isModified = false;
        }

        public override string ToString()
        {
            return this.innerDictionary.ToString();
        }
    }
}
