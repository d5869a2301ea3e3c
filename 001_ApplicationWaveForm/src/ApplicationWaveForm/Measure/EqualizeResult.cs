namespace ApplicationWaveForm
{
	/// <summary>
	/// パターン分割結果
	/// </summary>
	public class PatternResult
	{
		/// <summary>
		/// All five arrays get symbolLength elements and start zeroed, so they can be indexed in
		/// parallel. A negative length throws.
		/// </summary>
		public PatternResult(int symbolLength)
		{
			SymbolPattern = new int[symbolLength];
			CapturedIndex = new int[symbolLength];
			SymbolData = new double[symbolLength];
			CapturedIndex_d = new double[symbolLength];
			UnclearSymbolFlag = new int[symbolLength];
		}
		/// <summary>
		/// The setters are private, so the arrays themselves cannot be replaced, but their elements
		/// stay writable by callers.
		/// </summary>
		public int[] SymbolPattern { get; private set; }
		public int[] CapturedIndex { get; private set; }
		public double[] SymbolData { get; private set; }
		public double[] CapturedIndex_d { get; private set; }
		public int[] UnclearSymbolFlag { get; private set; }
	}

	/// <summary>
	/// ADCデータイコライズ結果
	/// </summary>
	public class PreEqualizerResult
	{
		/// <summary>
		/// タップ係数
		/// </summary>
		public double[] Taps { get; set; }
		/// <summary>
		/// アベレージ
		/// </summary>
		public double Average { get; set; }
		/// <summary>
		/// 変調中央値
		/// </summary>
		public double CenterUI { get; set; }

		/// <summary>
		/// PhaseSearch処理の位相
		/// </summary>
		public IPhaseFactor  PhaseFactor { get; set; }
		/// <summary>
		/// BaseEqualizerによるイコライズ結果
		/// タップのスキップ・複数候補の残存を加味しない
		/// </summary>
		public double[][] BaseEqualizedDatas { get; set; }
		/// <summary>
		/// パターン分割結果
		/// タップのスキップ・複数候補の残存を加味しない
		/// </summary>
		public PatternResult[] PatternResults { get; set; }
		/// <summary>
		/// Data[0] = 0となるように変換したrawDataから決定した係数
		/// </summary>
		public double P0 { get; set; }
		/// <summary>
		/// Data[3] = 0となるように変換したrawDataから決定した係数
		/// </summary>
		public double P3 { get; set; }
		/// <summary>
		/// 最大値と最小値の差を1UIあたりの本数で除した値
		/// </summary>
		public double PixelPP { get; set; }
		/// <summary>
		/// 最小値
		/// </summary>
		public double PixelMin { get; set; }
	}
}
