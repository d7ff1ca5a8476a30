/*
 * Keeps one nullable volume per month in a dictionary whose keys never change: every month exists
 * from the start with null, the indexer can change values but not add months, and Add, Remove and
 * Clear throw NotSupportedException. Each indexer write sets IsModified, which stays false after
 * loading from the model and can be reset through SetUnmodified.
 */
using Rallatro.Models;
using Rallatro.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core.Nodes.ContractConsumption
{
    /// <summary>
    /// Месячные объемы договорного потребления электроэнергии
    /// </summary>
    
    public class MonthlyContractConsumption : IDictionary<Month, float?>
    {
        /// <summary>
        /// Set by every indexer assignment, even one that writes the value already stored; the
        /// loading constructor never sets it.
        /// </summary>
        internal bool IsModified { get; private set; }
        /// <summary>
        /// The field initializer has already filled every month with null, so months missing from
        /// the model keep null; values go straight into the dictionary, so loading does not mark
        /// the object modified.
        /// </summary>
        internal MonthlyContractConsumption(Models.MonthlyContractConsumption monthlyContract)
        {
            foreach(var record in monthlyContract.MonthConsumption)
            {
                _internalDictioanry[record.Key] = record.Value;
            }
        }

        public MonthlyContractConsumption()
        {
            
        }

        /// <summary>
        /// Filled with null for every value EnumUtils.GetValues yields for Month, before either
        /// constructor body runs.
        /// </summary>
        private readonly Dictionary<Month, float?> _internalDictioanry = EnumUtils.GetValues<Month>().ToDictionary(x => x, y => (float?)null);
        
        private void SetModified() { IsModified = true; }
        internal void SetUnmodified() { IsModified = false; }

        public ICollection<Month> Keys => _internalDictioanry.Keys;

        public ICollection<float?> Values => _internalDictioanry.Values;

        public int Count => _internalDictioanry.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Месячный объем договорного потребления электроэнергии за определенный месяц.
        /// </summary>
        /// <param name="key">Определяет месяц.</param>
        /// <returns>Месячный объем договорного потребления электроэнергии за предоставленный месяц.</returns>
        public float? this[Month key] 
        { 
            get => _internalDictioanry[key]; 
            set
            {
                // This check keeps the months fixed: writing a month absent from the dictionary
                // throws instead of adding an entry.
                if(!_internalDictioanry.ContainsKey(key))
                {
                    throw new KeyNotFoundException($"Параметр {key} не найден в словаре.");
                }

                _internalDictioanry[key] = value;
                SetModified();
            }
        }

        public bool ContainsKey(Month key)
        {
            return _internalDictioanry.ContainsKey(key);
        }

        public bool TryGetValue(Month key, out float? value)
        {
            return _internalDictioanry.TryGetValue(key, out value);
        }

        public bool Contains(KeyValuePair<Month, float?> item)
        {
            // True only when the month is present and its stored value equals the given one, so
            // (March, null) matches an unset March.
            return _internalDictioanry.Contains(item);
        }

        public void CopyTo(KeyValuePair<Month, float?>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new System.ArgumentNullException(nameof(array));
            }

            ((ICollection<KeyValuePair<Month, float?>>)_internalDictioanry).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<Month, float?>> GetEnumerator()
        {
            return _internalDictioanry.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _internalDictioanry.GetEnumerator();
        }

        /// <summary>
        /// Refused because all months already exist; values are changed through the indexer.
        /// </summary>
        public void Add(Month key, float? value)
        {
            throw new System.NotSupportedException();
        }

        public void Add(KeyValuePair<Month, float?> item)
        {
            throw new System.NotSupportedException();
        }

        public bool Remove(Month key)
        {
            throw new System.NotSupportedException();
        }

        public bool Remove(KeyValuePair<Month, float?> item)
        {
            throw new System.NotSupportedException();
        }

        public void Clear()
        {
            throw new System.NotSupportedException();
        }
    }
}
