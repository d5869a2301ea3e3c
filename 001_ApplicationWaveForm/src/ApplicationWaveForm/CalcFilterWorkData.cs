namespace ApplicationWaveForm
{
    /// <summary>
    /// これは RT スコープ用のフィルタのアプリケーション側で
    /// バッファを再利用するためのデータ型です。
    /// </summary>
	public class CalcFilterWorkData
	{
		/// <summary>
		/// フィルタのタップ数を指定してインスタンスを作成します。
		/// </summary>
		/// <param name="tapCount">フィルタのタップ数</param>
		public CalcFilterWorkData(int tapCount)
		{
			// Only the outer array is allocated here. Each of the tapCount rows stays null until
			// the caller assigns it.
			CalcDatas = new double[tapCount][];
		}

		/// <summary>
		/// フィルタ演算の修正対象データ配列を取得または設定します。
		/// </summary>
		public double[] BaseData { get; set; }

		/// <summary>
		/// フィルタ演算結果配列を取得します。
		/// 配列は1メモリ確保したものを使い回します。
		/// </summary>
		public double[][] CalcDatas { get; private set; }

		/// <summary>
		/// 複製を作成します。
		/// </summary>
		/// <returns>インスタンスの複製</returns>
		public CalcFilterWorkData Clone()
		{
			var ret = (CalcFilterWorkData)MemberwiseClone();
			// Copying the outer array lets the clone swap rows independently. The inner arrays and
			// BaseData stay shared.
			ret.CalcDatas = (double[][])CalcDatas.Clone();
			return ret;
		}
	}
}
