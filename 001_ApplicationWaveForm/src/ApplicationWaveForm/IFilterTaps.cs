namespace ApplicationWaveForm
{
    /// <summary>
    /// 波形に畳み込むFIRフィルタのタップを示すインターフェース.
    /// </summary>
    public interface IFilterTaps
    {
        /// <summary>
        /// タップを示すプロパティ.
        /// </summary>
        double[] Taps { get; }

        /// <summary>
        /// タップの間隔を示すプロパティ.
        /// </summary>
        int TapSpace { get; }

        /// <summary>
        /// タップの中心を示すプロパティ.
        /// </summary>
        int CenterIndex { get; }

        /// <summary>
        /// 中央のタップの手前側の領域に適用する点数.
        /// </summary>
        int HeadDSPLength { get; }

        /// <summary>
        /// 中央のタップの後ろ側の領域に適用する点数.
        /// </summary>
        int TailDSPLength { get; }
    }
}
