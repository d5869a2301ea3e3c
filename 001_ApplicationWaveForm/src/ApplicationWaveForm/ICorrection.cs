/*
 * Declares a keyed store of correction values, with lookup by key, add, remove, and enumeration of
 * the keys, the values or the key/value pairs.
 */
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 補正データ(キーごとの補正値)の共通インタフェース
    /// </summary>
    /// <typeparam name="TKey">キー(チャンネル、フィルタ、波長など)</typeparam>
    /// <typeparam name="TValue">補正値</typeparam>
    internal interface ICorrection<TKey, TValue>
    {
        TValue this[TKey key] { get; }

        int Count { get; }

        IEnumerable<TKey> Keys { get; }

        IEnumerable<TValue> Values { get; }

        void Add(TKey key, TValue value);

        void Remove(TKey key);

        /// <summary>
        /// GetEnumerator is declared without IEnumerable, which is still enough for foreach over an
        /// ICorrection variable.
        /// </summary>
        IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator();
    }
}
