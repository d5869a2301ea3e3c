using System.Collections;
using System.Collections.Generic;

namespace ApplicationWaveForm
{
	/// <summary>
	/// サンプルコレクションのベースとなる抽象クラスです。
	/// </summary>
	public abstract class AbstractSampleCollection : ICollection<double>
	{
		/// <summary>
		/// サンプル数を取得します。
		/// </summary>
		public abstract int Count { get; }

		/// <summary>
		/// 読み取り専用かどうかを取得します。
		/// 常に true。
		/// </summary>
		public bool IsReadOnly { get { return true; } }

		/// <summary>
		/// 何かの反復処理コードを実行する列挙子を返します。
		/// </summary>
		/// <returns>何かの反復処理コードを実行する System.Collections.IEnumerator。</returns>
		public abstract IEnumerator<double> GetEnumerator();

		/// <summary>
		/// 何かの反復処理コードを実行する列挙子を返します。
		/// </summary>
		/// <returns>何かの反復処理コードを実行する System.Collections.IEnumerator。</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			// The non-generic enumerator forwards to the abstract generic one, so both walk the
			// same samples.
			return GetEnumerator();
		}

		/// <summary>
		/// コレクションへ要素を追加します。
		/// NotSupportedException 例外が送出されます。
		/// </summary>
		/// <param name="item">追加する要素</param>
		public void Add(double item)
		{
			// Add, Clear and Remove always throw, matching IsReadOnly being true.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// コレクションから要素をクリアします。
		/// NotSupportedException 例外が送出されます。
		/// </summary>
		public void Clear()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// コレクションから指定要素を削除します。
		/// NotSupportedException 例外が送出されます。
		/// </summary>
		/// <param name="item">削除する要素</param>
		/// <returns>常に例外が送出されます。</returns>
		public bool Remove(double item)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// 指定要素がコレクションに存在するかどうかを返します。
		/// 存在する場合は true。
		/// </summary>
		/// <param name="item">確認する要素</param>
		/// <returns>指定要素がコレクションに存在する場合は true。存在しない場合は false。</returns>
		public bool Contains(double item)
		{
			// This is a linear scan using exact double equality, so a NaN item never matches.
			foreach (var d in this)
			{
				if (d == item)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// コレクションへコピーします。
		/// </summary>
		/// <param name="array">コピー先配列</param>
		/// <param name="arrayIndex">配列開始インデックス</param>
		public void CopyTo(double[] array, int arrayIndex)
		{
			// The array must have room for Count items starting at arrayIndex. Otherwise the
			// indexer throws, after earlier samples have already been written.
			foreach (var d in this)
			{
				array[arrayIndex] = d;
				arrayIndex++;
			}
		}
	}
}
