/*
 * Edge indices into jitter graph data arrays, numerically equal to Scope.MeasureEdgeType, so
 * either type converts by cast.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// ジッタグラフデータの測定エッジ(グラフデータ配列のインデックス、Scope.MeasureEdgeTypeと同じ並び)
    /// </summary>
    internal enum Edge : int
    {
        ALL = (int)Scope.MeasureEdgeType.ALL,
        RISE = (int)Scope.MeasureEdgeType.Rising,
        FALL = (int)Scope.MeasureEdgeType.Falling,
    }
}
