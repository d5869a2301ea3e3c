namespace ApplicationWaveForm
{
    /// <summary>
    /// リモートから送られた波形データ (ScopeChannelResult.RemoteSendDataQueue)
    /// </summary>
    internal class RemoteData
    {
        /// <summary>計算開始インデックス</summary>
        public long CalculateIndex { get; set; }

        /// <summary>総サンプル数</summary>
        public int NumberTotalSamples { get; set; }

        /// <summary>1ビットあたりのサンプル数</summary>
        public int SamplesPerBit { get; set; }

        /// <summary>サンプルデータ</summary>
        public double[] SampleData { get; set; }
    }
}
