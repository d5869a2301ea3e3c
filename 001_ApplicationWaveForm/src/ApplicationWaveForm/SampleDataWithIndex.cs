namespace ApplicationWaveForm
{
    /// <summary>
    /// リモートへ渡す波形データ (ScopeChannelResult.RemoteTraceDataQueue)
    /// </summary>
    internal class SampleDataWithIndex
    {
        /// <summary>波形データ取込み開始ポジション</summary>
        public long DataIndex { get; set; }

        /// <summary>サンプルデータ</summary>
        public double[] SampleData { get; set; }

        /// <summary>サンプル数</summary>
        public int NumberOfSamples { get; set; }

        /// <summary>総サンプル数(FastSampling時は表示サンプル数)</summary>
        public int NumberTotalSamples { get; set; }
    }
}
