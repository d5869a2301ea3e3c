namespace ApplicationWaveForm
{
    /// <summary>
    /// Base for FIR taps. The array is stored by reference, not copied, and Taps returns that same
    /// array.
    /// </summary>
    public abstract class FastCoherentEyeFilterTaps : IFilterTaps
    {
        /// <summary>
        /// タップを示すフィールド.
        /// </summary>
        protected readonly double[] taps;

        /// <summary>
        /// タップの間隔を示すプロパティ.
        /// 演算が行われる波形はこの値に１個あたりのデータの個数を掛けて使用する.
        /// </summary>
        public abstract int TapSpace { get; }

        /// <summary>
        /// タップを示すプロパティ.
        /// </summary>
        public double[] Taps { get { return taps; } }

        /// <summary>
        /// 単純な補間を行うか?
        /// </summary>
        protected bool IsAveragingInterpolate { get; set; }

        /// <summary>
        /// タップの中心を取得します。
        /// 中心でない場合、畳み込み積分後にビット値の座標がずれる。
        /// 例えば偶数なのに奇数の長さでタップを作ってしまったがために、この関数で中心を求めた結果から推測される作為的CenterとタップのCenterの差だけビット値の座標がずれる。
        /// </summary>
        public virtual int CenterIndex { get { return (int)(taps.Length / 2.0 + 0.501); } }

        /// <summary>
        /// DSPを使用する点数を示すプロパティ.
        /// 中央のタップの手前側の領域に適用する点数.
        /// </summary>
        public int HeadDSPLength { get { return CenterIndex * TapSpace; } }

        /// <summary>
        /// DSPを使用する点数を示すプロパティ.
        /// 中央のタップの後ろ側の領域に適用する点数.
        /// </summary>
        public int TailDSPLength { get { return (taps.Length - 1 - CenterIndex) * TapSpace; } }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        protected FastCoherentEyeFilterTaps(double[] taps)
        {
            this.taps = taps;
        }
    }
}
