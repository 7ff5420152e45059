/*
 * Wraps a Dictionary so WPF bindings learn of changes: every call that changes the contents raises
 * PropertyChanged for Values, Keys and Count, then a CollectionChanged Reset, while reads and
 * lookups pass straight to the inner dictionary. Reset is used because no added or removed items
 * are reported, so listeners must reread the whole collection. Keys and Values return new lists,
 * so bindings see a snapshot each time they are told to refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    /// <summary>
    /// IDictionary does not support inotifypropertychanged. 
    /// </summary>
    public class ObservableDictionary<K, V> : IDictionary<K, V>, INotifyPropertyChanged, System.Collections.Specialized.INotifyCollectionChanged {
        Dictionary<K, V> _encapsulatedDictionary;

        public ObservableDictionary() {
            _encapsulatedDictionary = new Dictionary<K, V>();
        }

        public ObservableDictionary(Dictionary<K, V> encapsulatedDictionary) {
            // Uses the given dictionary itself, not a copy; changes made through that reference
            // raise no events.
            _encapsulatedDictionary = encapsulatedDictionary;
        }

        public ObservableDictionary(int capacity) {
            _encapsulatedDictionary = new Dictionary<K, V>(capacity);
        }

        private void OnCollectionChanged() {
            if(PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs("Values"));
                PropertyChanged(this, new PropertyChangedEventArgs("Keys"));
                PropertyChanged(this, new PropertyChangedEventArgs("Count"));
            }
            if(CollectionChanged != null) {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public void Add(K key, V value) {
            _encapsulatedDictionary.Add(key, value);
            // Dictionary.Add throws on a repeated key before this line, so a failed add raises
            // nothing.
            OnCollectionChanged();
        }

        public bool ContainsKey(K key) {
            return _encapsulatedDictionary.ContainsKey(key);
        }

        // Result should be a copy of the current values. 
        public ICollection<K> Keys {
            get { return new List<K>(_encapsulatedDictionary.Keys); }
        }

        public bool Remove(K key) {
            bool returnValue = _encapsulatedDictionary.Remove(key);
            // Removing a missing key changes nothing and raises no events.
            if(returnValue)
                OnCollectionChanged();
            return returnValue;
        }

        public bool TryGetValue(K key, out V value) {
            return _encapsulatedDictionary.TryGetValue(key, out value);
        }

        public ICollection<V> Values {
            get { return new List<V>(_encapsulatedDictionary.Values); }
        }

        public V this[K key] {
            get {
                // Throws KeyNotFoundException for a missing key; TryGetValue is the non-throwing
                // read.
                return _encapsulatedDictionary[key];
            }
            set {
                // Raises events on every set, also when the key already held an equal value; a new
                // key is added rather than rejected.
                _encapsulatedDictionary[key] = value;
                OnCollectionChanged();
            }
        }

        #region ICollection<KeyValuePair<K, V>> methods

        public void Add(KeyValuePair<K, V> item) {
            _encapsulatedDictionary.Add(item.Key, item.Value);
            OnCollectionChanged();
        }

        public void Clear() {
            _encapsulatedDictionary.Clear();
            // Raises a Reset even when the dictionary was already empty.
            OnCollectionChanged();
        }

        public bool Contains(KeyValuePair<K, V> item) {
            return ((ICollection<KeyValuePair<K, V>>)_encapsulatedDictionary).Contains(item);
        }

        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) {
            ((ICollection<KeyValuePair<K, V>>)_encapsulatedDictionary).CopyTo(array, arrayIndex);
        }

        public int Count {
            get { return _encapsulatedDictionary.Count; }
        }

        public bool IsReadOnly {
            // Reports false, as the inner Dictionary does.
            get { return ((ICollection<KeyValuePair<K, V>>)_encapsulatedDictionary).IsReadOnly; }
        }

        public bool Remove(KeyValuePair<K, V> item) {
            // Removes only when both key and value match the stored pair.
            bool returnValue = ((ICollection<KeyValuePair<K, V>>)_encapsulatedDictionary).Remove(item);
            if(returnValue)
                OnCollectionChanged();
            return returnValue;
        }

        #endregion

        #region IEnumerable<KeyValuePair<K, V>> methods

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() {
            // Enumerates the live inner dictionary; changing this wrapper during enumeration makes
            // the enumerator throw.
            return _encapsulatedDictionary.GetEnumerator();
        }

        #endregion

        #region IEnumerable methods

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return ((System.Collections.IEnumerable)_encapsulatedDictionary).GetEnumerator();
        }
        #endregion




        public event PropertyChangedEventHandler PropertyChanged;

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
    }

}
