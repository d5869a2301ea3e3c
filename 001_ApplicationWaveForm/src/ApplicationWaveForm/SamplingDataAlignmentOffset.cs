/*
 * Holds one period of per-sample alignment offsets and returns the offset for any sample index by
 * wrapping the index modulo the period length.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// サンプリングデータの位置合わせオフセット (サンプル位置ごと、周期的に繰り返す)
    /// </summary>
    internal class SamplingDataAlignmentOffset
    {
        /// <summary>1周期分のオフセット (空ならオフセットなし)</summary>
        public double[] Offsets { get; set; } = new double[0];

        /// <summary>
        /// サンプル位置のオフセットを取得する
        /// </summary>
        public double GetValue(int index)
        {
            // An empty array yields 0.0. For example, with 4 offsets, index 9 reads Offsets[1].
            return Offsets.Length == 0 ? 0.0 : Offsets[index % Offsets.Length];
        }
    }
}
