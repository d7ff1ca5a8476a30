/*
 * Wraps a private Dictionary and reports each change to it. Add, Remove, Clear and the indexer
 * setter all route through OnChanged, so one CollectionChanged event and two PropertyChanged
 * events fire together after the inner dictionary is already updated. Reads (indexer get, Keys,
 * Values, TryGetValue, Contains and enumeration) go straight to the inner dictionary and raise
 * nothing. Event items are KeyValuePair values with no index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Rallatro
{
    /// <summary>
    /// Словарь, сообщающий об изменении своего содержимого.
    /// </summary>
    /// <typeparam name="TKey">Тип ключа.</typeparam>
    /// <typeparam name="TValue">Тип значения.</typeparam>
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Only the members below mutate this dictionary, which is what keeps the events in step
        /// with its contents.
        /// </summary>
        private readonly Dictionary<TKey, TValue> _items;

        /// <summary>
        /// Происходит при изменении содержимого словаря.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Происходит при изменении свойств словаря (числа элементов, ключей или значений).
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Инициализирует пустой словарь.
        /// </summary>
        public ObservableDictionary()
        {
            _items = new Dictionary<TKey, TValue>();
        }

        /// <summary>
        /// Инициализирует словарь копией элементов указанного словаря.
        /// </summary>
        /// <param name="dictionary">Исходный словарь.</param>
        public ObservableDictionary(IDictionary<TKey, TValue> dictionary)
        {
            // The entries are copied, so later changes to the source dictionary are not seen here
            // and raise no events.
            _items = new Dictionary<TKey, TValue>(dictionary);
        }

        /// <inheritdoc/>
        public TValue this[TKey key]
        {
            get => _items[key];
            set
            {
                // Looks the key up first: an existing key becomes a Replace, and a missing key
                // falls through to Add.
                if (_items.TryGetValue(key, out TValue old))
                {
                    // Setting an equal value is a silent no-op. For example, if d["a"] is 1, then
                    // d["a"] = 1 raises nothing, while d["a"] = 2 raises Replace with new item (a,
                    // 2) and old item (a, 1).
                    if (EqualityComparer<TValue>.Default.Equals(old, value))
                    {
                        return;
                    }
                    _items[key] = value;
                    OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                        new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, old)));
                }
                else
                {
                    // A new key raises an Add event rather than a Replace event.
                    Add(key, value);
                }
            }
        }

        /// <inheritdoc/>
        public ICollection<TKey> Keys => _items.Keys;

        /// <inheritdoc/>
        public ICollection<TValue> Values => _items.Values;

        /// <inheritdoc/>
        public int Count => _items.Count;

        /// <inheritdoc/>
        public bool IsReadOnly => false;

        /// <inheritdoc/>
        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws here, before any event is raised.
            _items.Add(key, value);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
        }

        /// <inheritdoc/>
        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        /// <inheritdoc/>
        public void Clear()
        {
            // Clearing an empty dictionary raises no events.
            if (_items.Count == 0)
            {
                return;
            }
            _items.Clear();
            // Reset carries no removed items, so handlers must re-read the dictionary.
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <inheritdoc/>
        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).Contains(item);

        /// <inheritdoc/>
        public bool ContainsKey(TKey key) => _items.ContainsKey(key);

        /// <inheritdoc/>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).CopyTo(array, arrayIndex);

        /// <inheritdoc/>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();

        /// <inheritdoc/>
        public bool Remove(TKey key)
        {
            // Reading the value first lets the Remove event carry the removed pair; a missing key
            // returns false with no event.
            if (!_items.TryGetValue(key, out TValue value))
            {
                return false;
            }
            _items.Remove(key);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(key, value)));
            return true;
        }

        /// <inheritdoc/>
        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

        /// <inheritdoc/>
        public bool TryGetValue(TKey key, out TValue value) => _items.TryGetValue(key, out value);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnChanged(NotifyCollectionChangedEventArgs e)
        {
            // Handlers run synchronously on the calling thread, in this order: collection event
            // first, then the property events.
            CollectionChanged?.Invoke(this, e);
            // Count is reported even for Replace, where the count does not change.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            // "Item[]" is the indexer property name also used by ObservableCollection, so bindings
            // that go through the indexer refresh.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
