/*
 * Wraps a SerializeDictionary as a keyed table that can be read, added to, removed from and
 * enumerated, and is stored under the element name "Dictionary". Subclasses fill the protected
 * dictionary directly and may hide the indexer to change how missing keys are handled.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{
    [ComVisible(false)]
    [DataContract(Namespace = "")]
    internal class Correction<TKey, TValue> : ICorrection<TKey, TValue>
    {
        [DataMember(Name = "Dictionary")]
        protected SerializeDictionary<TKey, TValue> correction;

        public TValue this[TKey key]
        {
            get
            {
                // A missing key is not an error: TryGetValue leaves the out value at
                // default(TValue), so the indexer returns null for reference types.
                this.correction.TryGetValue(key, out TValue tValue);
                return tValue;
            }
        }

        public int Count => this.correction.Count;

        public IEnumerable<TKey> Keys => (IEnumerable<TKey>)this.correction.Keys;

        public IEnumerable<TValue> Values => (IEnumerable<TValue>)this.correction.Values;

        public Correction() => this.correction = new SerializeDictionary<TKey, TValue>();

        /// <summary>
        /// Dictionary.Add throws if the key is already present, so each key can be added only once.
        /// </summary>
        public void Add(TKey key, TValue value) => this.correction.Add(key, value);

        public void Remove(TKey key) => this.correction.Remove(key);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            foreach (KeyValuePair<TKey, TValue> keyValuePair in this.correction)
                yield return keyValuePair;
        }
    }
}
