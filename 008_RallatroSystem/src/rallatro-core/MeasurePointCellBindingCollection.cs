/*
 * Keeps a measure point's memory cell bindings keyed by a (data parameter, device data type) pair,
 * wrapping an inner Dictionary and adding change tracking. Inserts, replacements, removals and a
 * non-empty clear raise a private flag. IsModified also looks into every stored binding, so a
 * PulseRatio or Unit edited after insertion still counts. SetUnmodified clears the bindings first
 * and then the flag. Null bindings are refused on each insert path, while null keys are left to
 * the inner dictionary, which throws ArgumentNullException.
 */
using System;
using Rallatro.Data;
using System.Collections.Generic;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию привязок точки учета к ячейкам памяти устройства учета.
    /// </summary>
    public class MeasurePointCellBindingCollection
        : IDictionary<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>
    {
        /// <summary>
        /// Covers only changes to which bindings are stored, not edits inside a binding.
        /// </summary>
        private bool isModified;

        /// <summary>
        /// Tuple keys use component equality, so a (parameter, type) pair built twice maps to the
        /// same entry.
        /// </summary>
        private Dictionary<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding> innerDictionary =
            new Dictionary<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>();

        public MeasurePointCellBinding this[Tuple<DataParameter, DeviceDataType> key]
        {
            get
            {
                return innerDictionary[key];
            }
            set
            {
                // Assigning any value, including the one already stored, marks the collection
                // modified.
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

        /// <summary>
        /// Live view over the inner values; the bindings in it are the stored instances, so editing
        /// one counts as a change.
        /// </summary>
        public ICollection<MeasurePointCellBinding> Values
        {
            get
            {
                return innerDictionary.Values;
            }
        }

        public void Add(Tuple<DataParameter, DeviceDataType> key, MeasurePointCellBinding value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // A duplicate key makes the inner Add throw ArgumentException, so the flag below is
            // not reached.
            innerDictionary.Add(key, value);
            isModified = true;
        }

        public void Clear()
        {
            // An empty collection is left as is and not counted as changed.
            if (innerDictionary.Count > 0)
            {
                innerDictionary.Clear();
                isModified = true;
            }
        }

        public bool Remove(Tuple<DataParameter, DeviceDataType> key)
        {
            bool result = innerDictionary.Remove(key);

            // A key that was not present gives false and leaves the flag alone.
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

        public bool TryGetValue(Tuple<DataParameter, DeviceDataType> key, out MeasurePointCellBinding value)
        {
            return innerDictionary.TryGetValue(key, out value);
        }

        void ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>.Add(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding> item)
        {
            // Same null rule as the public Add, with the parameter reported as item.Value.
            if (item.Value == null)
            {
                throw new ArgumentNullException("item.Value");
            }

            ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>)innerDictionary).Add(item);
            isModified = true;
        }

        bool ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>.Remove(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding> item)
        {
            // Removes only when key and value both match under the default comparers; for example
            // the right key with a different binding instance returns false.
            bool result = ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>)innerDictionary).Remove(item);

            if (result)
            {
                isModified = true;
            }

            return result;
        }

        bool ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>.Contains(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding> item)
        {
            return ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>)innerDictionary).Contains(item);
        }

        void ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>.CopyTo(KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>)innerDictionary).CopyTo(array, arrayIndex);
        }


        public IEnumerator<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>> GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<KeyValuePair<Tuple<DataParameter, DeviceDataType>, MeasurePointCellBinding>>)innerDictionary).GetEnumerator();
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

                // Linear in Count; stops at the first binding that reports a change.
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
            // Bindings are reset before the own flag, so IsModified is false right after this
            // returns.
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
