/*
 * Gives enum values display text taken from resources, and maps that text back to values.
 * LRDescriptionAttribute holds a resource key in place of a description and, on first read, swaps
 * it for the string looked up in Resources.Strings. LRDescription<EnumType> is a read-only
 * dictionary from each enum value to that text, falling back to the member's name. Its cache fills
 * lazily: the indexer adds single entries, while enumeration, Count, Keys and Values rebuild it
 * with every member of the enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;

namespace com.peldenia.PC.VDR
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class LRDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        /// <summary>
        /// Set once the resource lookup has run, so the lookup happens at most once per attribute
        /// instance and the overwritten text is never used as a key again.
        /// </summary>
        bool replaced;

        public LRDescriptionAttribute(string description)
            : base(description)
        {
            replaced = false;
        }
        public override string Description
        {
            get
            {
                if (!replaced)
                {
                    // The default is read from resources
                    string str = Resources.Strings.ResourceManager.GetString(DescriptionValue);
                    // Overwrites the key with the looked-up text; when the resource is missing
                    // GetString returns null, and GetValueString then falls back to the member
                    // name.
                    DescriptionValue = str;
                    replaced = true;
                }
                return base.Description;
            }
        }
    }

    public class LRDescription<EnumType> : IDictionary<EnumType, string> where EnumType : struct
    {
        protected virtual string GetValueString(EnumType value)
        {
            // The field is found by the value's name, so the attribute is read from that enum
            // member's declaration.
            FieldInfo fi = typeof(EnumType).GetField(value.ToString());

            LRDescriptionAttribute[] attributes = (LRDescriptionAttribute[])fi.GetCustomAttributes(
                typeof(LRDescriptionAttribute), false);

            // A null Description, as left by a missing resource, is handled like a missing
            // attribute.
            if (attributes.Length > 0 && attributes[0].Description != null)
            {
                return attributes[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        public EnumType GetValue(string description)
        {
            // Enumerating this object fills the whole cache first; First throws
            // InvalidOperationException when no value has this text, and when two members share
            // the same text whichever is enumerated first is returned.
            return this.Where(pair => pair.Value.Equals(description))
                .Select(pair => pair.Key).First();
        }

        /// <summary>
        /// Maps values to text; until FillCache runs it may hold only the entries the indexer has
        /// added.
        /// </summary>
        Dictionary<EnumType, string> _cachedValues = new Dictionary<EnumType, string>();
        bool _isCacheFilled = false;
        void FillCache()
        {
            if (!_isCacheFilled)
            {
                Array values = Enum.GetValues(typeof(EnumType));
                // Clearing is needed because the indexer may already have added entries, and Add
                // would throw on those duplicate keys.
                _cachedValues.Clear();
                foreach (var e in values)
                {
                    _cachedValues.Add((EnumType)e, GetValueString((EnumType)e));
                }
                _isCacheFilled = true;
            }
        }

        #region IDictionary<EnumType,string> Members

        public void Add(EnumType key, string value)
        {
            throw new NotImplementedException();
        }

        public bool ContainsKey(EnumType key)
        {
            // A key already cached needs no refill; otherwise the full fill decides, so a value
            // that is not a member of the enum returns false.
            if (_cachedValues.ContainsKey(key))
                return true;
            else
            {
                FillCache();
                return _cachedValues.ContainsKey(key);
            }
        }

        public ICollection<EnumType> Keys
        {
            get
            {
                FillCache();
                return _cachedValues.Keys;
            }
        }

        public bool Remove(EnumType key)
        {
            throw new NotImplementedException();
        }

        public bool TryGetValue(EnumType key, out string value)
        {
            // The out parameter must be assigned on the false path too.
            value = null;
            if (!ContainsKey(key))
                return false;
            return _cachedValues.TryGetValue(key, out value);
        }

        public ICollection<string> Values
        {
            get { FillCache(); return _cachedValues.Values; }
        }

        public string this[EnumType key]
        {
            get
            {
                string value;
                // Only the requested key is cached here, without FillCache; reading this[X] on a
                // fresh instance leaves one entry, and a later Count or enumeration rebuilds the
                // full set.
                if (_cachedValues.TryGetValue(key, out value))
                    return value;
                value = GetValueString(key);
                _cachedValues.Add(key, value);
                return value;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region ICollection<KeyValuePair<EnumType,string>> Members

        public void Add(KeyValuePair<EnumType, string> item)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public bool Contains(KeyValuePair<EnumType, string> item)
        {
            // Only the key is compared; the item's Value is ignored.
            return ContainsKey(item.Key);
        }

        public void CopyTo(KeyValuePair<EnumType, string>[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            get { FillCache(); return _cachedValues.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(KeyValuePair<EnumType, string> item)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IEnumerable<KeyValuePair<EnumType,string>> Members

        public IEnumerator<KeyValuePair<EnumType, string>> GetEnumerator()
        {
            FillCache();
            // Callers receive the inner dictionary's own enumerator.
            return _cachedValues.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            FillCache();
            return _cachedValues.GetEnumerator();
        }

        #endregion
    }
}
