/*
 * Presents the display units of one supply system type as a dictionary from parameter category to
 * unit. Reads and writes go straight through to the model's DataParameterUnits. The model fixes
 * the key set: Add, Remove and Clear throw NotSupportedException, and the indexer setter only
 * replaces units of categories already present. A successful write through the indexer marks the
 * instance modified until its owner calls SetUnmodified.
 */
namespace Rallatro.Administration
{
    using Rallatro.Core;
    using Rallatro.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;


    public class DisplaySupplySystemTypeUnits: IDictionary<DataParameterCategory, Unit>
    {
        public readonly SystemType SystemType;

        internal Models.DisplaySupplySystemTypeUnits Model { get; private set; }

        internal bool IsModified { get; private set; }

        internal DisplaySupplySystemTypeUnits(SystemType systemType, Models.DisplaySupplySystemTypeUnits model)
        {
            // SystemType.None is rejected, so every instance belongs to a concrete system type.
            if (systemType == SystemType.None) throw new ArgumentOutOfRangeException(nameof(systemType));
            this.SystemType = systemType;
            this.Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        private void SetModified()
        {
            this.IsModified = true;

        }

        internal void SetUnmodified()
        {
            this.IsModified = false;
        }


        public ICollection<DataParameterCategory> Keys => this.Model.DataParameterUnits.Keys;

        public ICollection<Unit> Values => this.Model.DataParameterUnits.Values;

        public int Count => this.Model.DataParameterUnits.Count;

        /// <summary>
        /// False because existing entries can still be replaced through the indexer, even though
        /// the key set cannot change.
        /// </summary>
        public bool IsReadOnly => false;

        public Unit this[DataParameterCategory key] 
        { 
            get => this.Model.DataParameterUnits[key];
            set
            {
                // The key check comes first, so writing an unknown category throws
                // KeyNotFoundException instead of adding an entry.
                if (!this.Model.DataParameterUnits.ContainsKey(key)) throw new KeyNotFoundException($"Параметр {key} не найден в словаре.");
                // Validation runs before the store and before SetModified, so if it throws, the
                // model and the modified flag stay as they were.
                UnitsOfMeasurement.EnsureValidUnit(key, value);
                this.Model.DataParameterUnits[key] = value;
                SetModified();
            }
        }

        public bool ContainsKey(DataParameterCategory key)
        {
            return this.Model.DataParameterUnits.ContainsKey(key);
        }

        public bool TryGetValue(DataParameterCategory key, out Unit value)
        {
            return this.Model.DataParameterUnits.TryGetValue(key, out value);
        }

        public bool Contains(KeyValuePair<DataParameterCategory, Unit> item)
        {
            return this.Model.DataParameterUnits.Contains(item);
        }

        /// <summary>
        /// The explicit cast reaches the dictionary's ICollection implementation of CopyTo, which
        /// copies key-value pairs into the array.
        /// </summary>
        public void CopyTo(KeyValuePair<DataParameterCategory, Unit>[] array, int arrayIndex)
        {
            if (array == null) throw new ArgumentNullException(nameof(array));
            ((ICollection<KeyValuePair<DataParameterCategory, Unit>>)this.Model.DataParameterUnits).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<DataParameterCategory, Unit>> GetEnumerator()
        {
            return this.Model.DataParameterUnits.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Model.DataParameterUnits.GetEnumerator();
        }

        /// <summary>
        /// Every attempt to change the key set is refused, which keeps the categories equal to
        /// those loaded into the model.
        /// </summary>
        public void Add(DataParameterCategory key, Unit value)
        {
            throw new NotSupportedException();
        }

        public void Add(KeyValuePair<DataParameterCategory, Unit> item)
        {
            throw new NotSupportedException();
        }

        public bool Remove(DataParameterCategory key)
        {
            throw new NotSupportedException();
        }

        public bool Remove(KeyValuePair<DataParameterCategory, Unit> item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }
    }
}
