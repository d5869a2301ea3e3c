/*
 * Lists the jitter graph kinds, each valued with a Scope graph-kind constant, so casting a member
 * to int yields that kind number.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// ジッタグラフの種別(ScopeData.JitterGraphTblのインデックス)
    /// </summary>
    internal enum Jitter : int
    {
        TjHistogramAll = Scope.GraphKindTjHistogram,
        RjPjHistogram = Scope.GraphKindRjpjHistogram,
        DdjHistogram = Scope.GraphKindDdjHistogram,
        CompositeHistogram = Scope.GraphKindCompositeHistogram,
        DdjVsBit = Scope.GraphKindDdjVsBit,
        BathTub = Scope.GraphKindBathtubNormal,
        PjvsFrequency = Scope.GraphKindPjVsFrequency,
    }
}
