/*
 * Gives names to the jitter graph kinds. Every constant takes its value from a Scope.GraphKind*
 * constant except NO_GRAPH, which is -1. So the values follow Scope, and two names for the same
 * kind compare equal.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// ジッタグラフの種別 (JitterGraphList.GraphKind に入れる値)。
    /// 値は Scope.GraphKind* (グラフ種別の定数) と同じです。
    /// </summary>
    internal static class GraphKind
    {
        /// <summary>
        /// The first group holds one name per Scope graph kind, including per-channel TJ estimate
        /// histograms, bathtub curves and eyes.
        /// </summary>
        public const int FullScreenEyePattern = Scope.GraphKindEyePattern;
        public const int BothTjHistogram = Scope.GraphKindTjHistogram;
        public const int HistogramTIECHA = Scope.GraphKindTjEstimateHistogramCHA;
        public const int HistogramTIECHB = Scope.GraphKindTjEstimateHistogramCHB;
        public const int HistogramRJPJ = Scope.GraphKindRjpjHistogram;
        public const int HistogramDDJ = Scope.GraphKindDdjHistogram;
        public const int HistogramComposite = Scope.GraphKindCompositeHistogram;
        public const int ScatterGraphDDJvsBit = Scope.GraphKindDdjVsBit;
        public const int TotalBathtubCurve = Scope.GraphKindBathtubNormal;
        public const int BathtubCurveCHA = Scope.GraphKindBathtubCHA;
        public const int BathtubCurveCHB = Scope.GraphKindBathtubCHB;
        public const int HistogramPjJitter = Scope.GraphKindPjVsFrequency;
        public const int HistogramTIECHC = Scope.GraphKindTjEstimateHistogramCHC;
        public const int HistogramTIECHD = Scope.GraphKindTjEstimateHistogramCHD;
        public const int BathtubCurveCHC = Scope.GraphKindBathtubCHC;
        public const int BathtubCurveCHD = Scope.GraphKindBathtubCHD;
        public const int FullScreenEyePatternCHA = Scope.GraphKindEyeCHA;
        public const int FullScreenEyePatternCHB = Scope.GraphKindEyeCHB;
        public const int FullScreenEyePatternCHC = Scope.GraphKindEyeCHC;
        public const int FullScreenEyePatternCHD = Scope.GraphKindEyeCHD;
        /// <summary>
        /// The REQ_ON names map to the equalized eye kinds of each channel; the names above them
        /// map to the plain eyes.
        /// </summary>
        public const int FullScreenEyePatternCHA_REQ_ON = Scope.GraphKindEqualizedEyeCHA;
        public const int FullScreenEyePatternCHB_REQ_ON = Scope.GraphKindEqualizedEyeCHB;
        public const int FullScreenEyePatternCHC_REQ_ON = Scope.GraphKindEqualizedEyeCHC;
        public const int FullScreenEyePatternCHD_REQ_ON = Scope.GraphKindEqualizedEyeCHD;

        // 旧版の名前 (ScopeJitterGraphManager)
        public const int NO_GRAPH = -1;
        /// <summary>
        /// These names repeat values of the first group; for example, HISTOGRAM_GRAPH equals
        /// BothTjHistogram. A switch therefore cannot list two names of one kind as separate case
        /// labels.
        /// </summary>
        public const int HISTOGRAM_GRAPH = Scope.GraphKindTjHistogram;
        public const int TJ_ESTIMATE_HISTOGRAM_GRAPH_CHA = Scope.GraphKindTjEstimateHistogramCHA;
        public const int TJ_ESTIMATE_HISTOGRAM_GRAPH_CHB = Scope.GraphKindTjEstimateHistogramCHB;
        public const int TJ_ESTIMATE_HISTOGRAM_GRAPH_CHC = Scope.GraphKindTjEstimateHistogramCHC;
        public const int TJ_ESTIMATE_HISTOGRAM_GRAPH_CHD = Scope.GraphKindTjEstimateHistogramCHD;
        public const int RJPJ_HISTOGRAM_GRAPH = Scope.GraphKindRjpjHistogram;
        public const int DDJ_HISTOGRAM_GRAPH = Scope.GraphKindDdjHistogram;
        public const int COMPOSITE_HISTOGRAM_GRAPH = Scope.GraphKindCompositeHistogram;
        public const int DDJ_VS_BIT_GRAPH = Scope.GraphKindDdjVsBit;
        public const int BATHTUB_CURVE_GRAPH = Scope.GraphKindBathtubNormal;
        public const int BATHTUB_CURVE_GRAPH_CHA = Scope.GraphKindBathtubCHA;
        public const int BATHTUB_CURVE_GRAPH_CHB = Scope.GraphKindBathtubCHB;
        public const int BATHTUB_CURVE_GRAPH_CHC = Scope.GraphKindBathtubCHC;
        public const int BATHTUB_CURVE_GRAPH_CHD = Scope.GraphKindBathtubCHD;
        /// <summary>
        /// PJ_VS_FREQUENCY_GRAPH equals HistogramPjJitter. This group has no names for the
        /// eye-pattern kinds.
        /// </summary>
        public const int PJ_VS_FREQUENCY_GRAPH = Scope.GraphKindPjVsFrequency;
    }
}
